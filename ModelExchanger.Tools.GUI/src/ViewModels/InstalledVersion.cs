using NuGet.Versioning;

namespace ModelExchanger.Tools.GUI.ViewModels
{
    /// <summary>
    /// A package id with the version read from its installed DLL; Version is null when that text is not a
    /// version, e.g. "Not installed".
    /// </summary>
    public class InstalledVersion
    {
        public InstalledVersion(string packageId, string version)
        {
            this.PackageId = packageId;
            this.Version = NuGetVersion.TryParse(version, out var parsed) ? parsed : null;
        }

        public string PackageId { get; }

        public NuGetVersion Version { get; }
    }
}
