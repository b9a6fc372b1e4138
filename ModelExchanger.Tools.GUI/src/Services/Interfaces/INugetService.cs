/*
 * Contract for searching NuGet feeds and installing packages with their dependencies into a
 * folder. The longer InstallPackage overload takes packages known on other feeds and versions
 * already installed, which are used when a dependency cannot be found on the given feed; the
 * shorter overload passes empty lists for both.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ModelExchanger.Tools.GUI.Models;
using ModelExchanger.Tools.GUI.ViewModels;
using NuGet.Packaging.Core;
using NuGet.Protocol;
using NuGet.Versioning;

namespace ModelExchanger.Tools.GUI.Services.Interfaces
{
    public interface INugetService
    {
        Task<IEnumerable<PackageIdentity>> FindPackagesByIdAsync(string feed, string id,
            bool allowPreRelease, CancellationToken cancellationToken);
        
        Task<PackageIdentity> FindPackageByIdAsync(string feed, string id,
            bool allowPreRelease, NuGetVersion version, CancellationToken cancellationToken);

        Task InstallPackage(string feed, PackageIdentity package, string folder,
            CancellationToken cancellationToken);

        Task InstallPackage(string feed, PackageIdentity package, string folder,
            List<NugetPackageResult> availablePackages, List<InstalledVersion> installedVersions,
            CancellationToken cancellationToken);
    }
}
