/*
 * Describes a package found on a feed and whether it is installed; IsPreRelease reads the version,
 * so Package must be set before it is used.
 */
using NuGet.Configuration;
using NuGet.Frameworks;
using NuGet.Packaging.Core;
using NuGet.Protocol;
using NuGet.Protocol.Core.Types;
using NuGet.Versioning;

namespace ModelExchanger.Tools.GUI.Models
{
    public sealed class NugetPackageResult
    {
        public PackageIdentity Package { get; set; }

        public string FeedUrl { get; set; }

        public bool IsPreRelease => Package.Version.IsPrerelease;

        public bool IsInstalled { get; set; }
    }
}
