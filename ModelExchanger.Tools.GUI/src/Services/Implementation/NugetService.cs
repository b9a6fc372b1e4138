/*
 * Looks up packages on NuGet V3 feeds and installs a package, with its configured dependencies, as
 * a flat set of files in one folder. Each public method builds its own repository from the feed
 * URL and the stored NuGet credentials, so calls share no connection or cache. InstallPackage
 * downloads into the configured temp folder, copies the package files out, and then calls
 * InstallDependantPackages, which resolves each dependency and calls InstallPackage again until no
 * configured dependency remains. Lookups and dependency groups are matched against .NET Framework
 * 4.6.1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarveNor.CodeContracts;
using ModelExchanger.Tools.GUI.Configuration;
using ModelExchanger.Tools.GUI.Models;
using ModelExchanger.Tools.GUI.ViewModels;
using NuGet.Common;
using NuGet.Configuration;
using NuGet.Frameworks;
using NuGet.Packaging;
using NuGet.Packaging.Core;
using NuGet.Protocol;
using NuGet.Protocol.Core.Types;

namespace ModelExchanger.Tools.GUI.Services.Implementation
{
    public class NugetService : Interfaces.INugetService
    {
        private readonly IApplicationSettings applicationSettings;
        /// <summary>
        /// Parsed from the folder name "net461"; used both to resolve packages and to decide which
        /// dependency groups count.
        /// </summary>
        private readonly NuGetFramework supportedNetFramework = NuGetFramework.ParseFolder("net461");

        public NugetService(IApplicationSettings settings)
        {
            // The settings object is kept by reference and read on every call rather than copied
            // here.
            this.applicationSettings = Guard.IsNotNull(settings, "settings");
        }

        public async Task<IEnumerable<PackageIdentity>> FindPackagesByIdAsync(string feed, string id,
            bool allowPreRelease, CancellationToken cancellationToken)
        {
            ILogger logger = NullLogger.Instance;

            // A fresh cache context is created for each call and disposed when the lookup ends.
            using (var cacheContext = new SourceCacheContext())
            {
                // The source name "manual" serves only as a label; the final true marks the
                // password as clear text rather than encrypted.
                var source = new PackageSource(feed)
                {
                    Credentials = new PackageSourceCredential("manual", this.applicationSettings.NugetUsername,
                        this.applicationSettings.NugetPassword, true, null)
                };
                var providers = new List<Lazy<INuGetResourceProvider>>();
                providers.AddRange(Repository.Provider.GetCoreV3());
                var repo = new SourceRepository(source, providers);
                var resource = await repo.GetResourceAsync<PackageMetadataResource>(cancellationToken);
                // Unlisted packages are excluded; pre-release versions are included only when
                // allowPreRelease is true.
                var result = await resource.GetMetadataAsync(id, allowPreRelease, false, cacheContext, logger,
                    cancellationToken);

                // When no metadata is found, the method returns an empty list rather than null, so
                // callers can enumerate the result directly.
                if (result != null && result.Any())
                {
                    return result.Select(x => x.Identity).ToList();
                }
            }

            return new List<PackageIdentity>();
        }
        
        public async Task<PackageIdentity> FindPackageByIdAsync(string feed, string id,
            bool allowPreRelease, NuGet.Versioning.NuGetVersion version, CancellationToken cancellationToken)
        {
            ILogger logger = NullLogger.Instance;
            // The identity is built from the caller's id and version before the lookup, and this
            // identity, not the resolved object, is what the method returns.
            var package = new PackageIdentity(id, version);

            using (var cacheContext = new SourceCacheContext())
            {
                var source = new PackageSource(feed)
                {
                    Credentials = new PackageSourceCredential("manual", this.applicationSettings.NugetUsername,
                        this.applicationSettings.NugetPassword, true, null)
                };
                var providers = new List<Lazy<INuGetResourceProvider>>();
                providers.AddRange(Repository.Provider.GetCoreV3());
                var repo = new SourceRepository(source, providers);
                var resource = await repo.GetResourceAsync<DependencyInfoResource>(cancellationToken);
                // Asks the feed for this exact id and version, resolved against net461.
                var result = await resource.ResolvePackage(package, this.supportedNetFramework, cacheContext, logger,
                    cancellationToken);

                // A null result means the feed cannot resolve that exact version, and the method
                // then returns null; InstallDependantPackages tests for this to choose a fallback.
                return result != null ? package : null;
            }
        }
        
        public Task InstallPackage(string feed, PackageIdentity package, string folder, 
            CancellationToken cancellationToken)
        {
            // With empty fallback lists, any configured dependency that is missing from this feed
            // makes the install throw.
            return InstallPackage(feed, package, folder, new List<NugetPackageResult>(), new List<InstalledVersion>(), 
                cancellationToken);
        }

        public async Task InstallPackage(string feed, PackageIdentity package, string folder, 
            List<NugetPackageResult> availablePackages, List<InstalledVersion> installedVersions,
            CancellationToken cancellationToken)
        {
            Guard.IsNotNull(folder, "folder");
            Guard.IsNotNull(package, "package");
            
            ILogger logger = NullLogger.Instance;

            // The target folder is created when needed, including any missing parent folders.
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            using (var cacheContext = new SourceCacheContext())
            {
                var source = new PackageSource(feed)
                { 
                    Credentials = new PackageSourceCredential("manual", this.applicationSettings.NugetUsername,
                        this.applicationSettings.NugetPassword, true, null)
                };
                var providers = new List<Lazy<INuGetResourceProvider>>();
                providers.AddRange(Repository.Provider.GetCoreV3());
                var repo = new SourceRepository(source, providers);
                var downloadResource = await repo.GetResourceAsync<DownloadResource>(cancellationToken);
                var downloadContext = new PackageDownloadContext(cacheContext);
                // The package is downloaded into NugetTempFolder, which serves as the global
                // packages folder for this download.
                var result = await downloadResource.GetDownloadResourceResultAsync(package, downloadContext,
                    this.applicationSettings.NugetTempFolder, logger, cancellationToken);

                // Any status other than Available, such as not found, ends the call quietly, with
                // nothing copied and no dependencies visited.
                if (result.Status == DownloadResourceResultStatus.Available)
                {
                    var files = await result.PackageReader.GetPackageFilesAsync(PackageSaveMode.Files, cancellationToken);
                    // The extractor callback writes every file straight into folder under its bare
                    // name, flattening subfolders such as lib/net461; two files with the same name
                    // overwrite each other, and the one copied later wins.
                    result.PackageReader.CopyFiles("", files, 
                        (file, path, stream) => ExtractFile(file, path, stream, folder), logger, cancellationToken);
                    await InstallDependantPackages(result, feed, package, folder, availablePackages, installedVersions, 
                        cancellationToken);
                }
            }
        }

        private async Task InstallDependantPackages(NuGet.Protocol.Core.Types.DownloadResourceResult result,
            string feed, PackageIdentity mainPackage, string folder, 
            List<NugetPackageResult> availablePackages, List<InstalledVersion> installedVersions, 
            CancellationToken cancellationToken)
        {
            var dependencies = await result.PackageReader.GetPackageDependenciesAsync(cancellationToken);
            // Dependency groups are visited in this order, framework-independent first and then
            // net461; a group must match one of these exactly, so groups for other targets such as
            // netstandard are skipped.
            var supportedFrameworks = new[]{ NuGetFramework.AnyFramework, supportedNetFramework };
            // The main package's pre-release flag is passed on to each dependency lookup.
            var allowPreRelease = mainPackage.Version.IsPrerelease;
            foreach (var supportedFramework in supportedFrameworks)
            {
                foreach (var dependencyGroup in dependencies.Where(x => x.TargetFramework == supportedFramework))
                {
                    foreach (var dependantPackage in dependencyGroup.Packages)
                    {
                        // Only dependencies listed in NugetPackageIds are installed; all others
                        // are skipped without any check.
                        if (this.applicationSettings.NugetPackageIds.Contains(dependantPackage.Id))
                        {
                            // Looks on the same feed for the lowest version the range allows; for
                            // example, a range [1.2.0, ) asks for exactly 1.2.0.
                            var package = await FindPackageByIdAsync(feed, dependantPackage.Id, allowPreRelease,
                                dependantPackage.VersionRange.MinVersion, cancellationToken);

                            // Nothing records what this run has already installed, so a dependency
                            // shared by several packages is downloaded and copied once for each
                            // package that declares it.
                            if (package != null)
                            {
                                // This recursive call passes availablePackages and
                                // installedVersions on, so deeper dependencies can fall back to
                                // other feeds.
                                await InstallPackage(feed, package, folder, availablePackages, installedVersions,
                                    cancellationToken);
                            }
                            else if (installedVersions.Any(x => x.PackageId == dependantPackage.Id 
                                                                && x.Version >= dependantPackage.VersionRange.MinVersion))
                            {
                                // This continue skips only this dependency, so any remaining
                                // dependencies are still processed.
                                continue;
                            }
                            else
                            {
                                // The fallback takes the first entry, in list order and not by
                                // highest version, that has the same id and a version at or above
                                // the minimum; for example, with a minimum of 1.2.0 an entry at
                                // 1.5.0 matches and is installed from its own FeedUrl.
                                var test = availablePackages.FirstOrDefault(
                                    x => x.Package.Id == dependantPackage.Id &&
                                         x.Package.Version >= dependantPackage.VersionRange.MinVersion);
                            
                                if (test != null)
                                {
                                    package = await FindPackageByIdAsync(test.FeedUrl, test.Package.Id, allowPreRelease,
                                            test.Package.Version, cancellationToken)
                                        .ConfigureAwait(false);
                                    // A null here means the listed version could not be resolved
                                    // on its own feed, and this is treated as fatal, just like
                                    // having no matching entry.
                                    if (package != null)
                                    {
                                        await InstallPackage(test.FeedUrl, package, folder, availablePackages,
                                                installedVersions, cancellationToken)
                                            .ConfigureAwait(false);
                                    }
                                    else
                                    {
                                        // Throw error
                                        throw new InvalidOperationException("Unable to install dependant package "
                                                                            + dependantPackage.Id + " of " +
                                                                            mainPackage.Id);
                                    }
                                }
                                else
                                {
                                    // throw exception
                                    throw new InvalidOperationException("Unable to install dependant package "
                                                                        + dependantPackage.Id + " of " + mainPackage.Id);
                                }
                            }
                        }
                    }
                }
            }
        }

        private string ExtractFile(string file, string path, Stream stream, string installationPath)
        {
            FileInfo targetFile = new FileInfo(file);
            // The target is the install folder joined by a backslash to the file's name alone; for
            // example, lib/net461/A.dll with folder "plugins" becomes plugins\A.dll.
            string target = installationPath + "\\" + targetFile.Name;

            // File.Create overwrites an existing file, so a reinstall replaces the earlier copy.
            using (FileStream fileStream = File.Create(target))
            {
                stream.CopyTo(fileStream);
            }

            return target;
        }
    }
}
