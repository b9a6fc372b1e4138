/*
 * Lets the user see which module assemblies are installed, browse the package versions offered by
 * the configured NuGet feeds, pick a version per module and install the picks into an Updates
 * folder. Initialize reads the installed versions from the assemblies' file version info. Changing
 * the feed or the pre-release flag reloads the version lists, and picking one module's version
 * cascades the same version number to the other modules. The install command downloads each
 * non-null selection and then either restarts the application or rereads the installed versions.
 * Progress text and the busy indicator reach the UI through events on the event service.
 */
using GarveNor.CodeContracts;
using ModelExchanger.Tools.GUI.Configuration;
using ModelExchanger.Tools.GUI.Events;
using ModelExchanger.Tools.GUI.Models;
using ModelExchanger.Tools.GUI.Services.Interfaces;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using NuGet.Packaging.Core;
using NuGet.Versioning;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace ModelExchanger.Tools.GUI.ViewModels
{
    public class UpdatesViewModel : MvxViewModel
    {
        /// <summary>
        /// Supplies the feed list; Initialize keeps its non-hidden feeds.
        /// </summary>
        private readonly IApplicationSettings settings;

        /// <summary>
        /// Carries log messages, busy-state changes and the restart request to the rest of the
        /// application.
        /// </summary>
        private readonly IEventService eventService;
        private readonly INugetService nugetService;

        /// <summary>
        /// Relative file names, so File.Exists and FileVersionInfo resolve them against the
        /// process's current working directory.
        /// </summary>
        const string admDllName = "ModelExchanger.AnalysisDataModel.dll";
        const string admDataBuilderDllName = "ModelExchanger.AnalysisDataModel.DataBuilders.dll";
        const string excelDllName = "ModelExchanger.Excel.Integration.Bootstrapper.dll";
        const string bimPlusDllName = "ModelExchanger.BimPlus.Integration.Bootstrapper.dll";
        const string jsonDllName = "ModelExchanger.Json.Integration.Bootstrapper.dll";
        const string advanceDesignDllName = "ModelExchanger.AdvanceDesign.Integration.Bootstrapper.dll";
        const string safDllName = "SAF.DataAccess.Models.dll";

        /// <summary>
        /// Gathers results from all visible feeds across every reload, unlike the per-module lists,
        /// which hold only the selected feed's entries.
        /// </summary>
        List<NugetPackageResult> availablePackages;
        /// <summary>
        /// Rebuilt by LoadInstalledVersions and read by LoadAllVersions to set IsInstalled, so it
        /// must be loaded before any available-version query.
        /// </summary>
        List<InstalledVersion> installedVersions;

        private List<NugetFeed> nugetFeeds;
        private NugetFeed selectedNugetFeed;

        private string admVersion;
        private string admDataBuildersVersion;
        private string excelVersion;
        private string bimPlusVersion;
        private string jsonVersion;
        private string safVersion;

        /// <summary>
        /// The lists behind the version pickers, each filtered to the selected feed; they stay null
        /// until LoadAvailableVersions has run.
        /// </summary>
        private List<PackageIdentity> admDataBuildersVersions;
        private List<PackageIdentity> admVersions;
        private PackageIdentity selectedAdmDataBuilderVersion;
        private PackageIdentity selectedAdmVersion;

        private List<PackageIdentity> safVersions;
        private PackageIdentity selectedSafVersion;

        private List<PackageIdentity> bimPlusVersions;
        private PackageIdentity selectedBimPlusVersion;

        private List<PackageIdentity> jsonVersions;
        private PackageIdentity selectedJsonVersion;

        /// <summary>
        /// Starts true, so pre-release versions are requested from the feeds unless the user turns
        /// this off.
        /// </summary>
        private bool nugetIncludePreRelease = true;

        /// <summary>
        /// Guard.IsNotNull is used as an expression whose result is stored in the field.
        /// </summary>
        public UpdatesViewModel(INugetService nugetService, IEventService eventService, IApplicationSettings settings)
        {
            this.nugetService = Guard.IsNotNull(nugetService, nameof(nugetService));
            this.eventService = Guard.IsNotNull(eventService, nameof(eventService));
            this.settings = Guard.IsNotNull(settings, nameof(settings));
            availablePackages = new List<NugetPackageResult>();
        }

        /// <summary>
        /// Marks the view busy, picks the first visible feed and reads the installed assembly
        /// versions, then clears the busy state.
        /// </summary>
        public override async Task Initialize()
        {
            Log("Initializing...");

            eventService.Publish(new IsBusyChangedEvent(true, "Working..."));

            nugetFeeds = settings.NugetFeeds.Where(x => !x.Hidden).ToList();
            // At least one non-hidden feed is required, since First throws
            // InvalidOperationException on an empty sequence. The field is assigned rather than
            // the property, so no change notification is raised and no available-version load
            // starts here.
            selectedNugetFeed = nugetFeeds.First();

            await LoadInstalledVersions();

            eventService.Publish(new IsBusyChangedEvent(false, "Working..."));

            Log("Initialization finished.");

            await base.Initialize();
        }


        public List<NugetFeed> NugetFeeds => nugetFeeds;

        /// <summary>
        /// Setting a feed raises the change and starts a reload of every module's version list with
        /// the screen blocked; MvxNotifyTask runs the task without awaiting it.
        /// </summary>
        public NugetFeed SelectedNugetFeed
        {
            get => selectedNugetFeed;
            set
            {
                selectedNugetFeed = value;
                RaisePropertyChanged(nameof(SelectedNugetFeed));
                MvxNotifyTask.Create(LoadAvailableVersions(true));
            }
        }
        /// <summary>
        /// Toggling the flag reloads all version lists from the feeds with the new filter.
        /// </summary>
        public bool NugetIncludePreRelease
        {
            get => nugetIncludePreRelease;
            set
            {
                nugetIncludePreRelease = value;
                RaisePropertyChanged(nameof(NugetIncludePreRelease));
                MvxNotifyTask.Create(LoadAvailableVersions(true));
            }
        }

        public string AdmVersion => admVersion;
        public string AdmDataBuildersVersion => admDataBuildersVersion;

        public string ExcelVersion => excelVersion;

        public string BimPlusVersion => bimPlusVersion;

        public string JsonVersion => jsonVersion;

        public string SafVersion => safVersion;

        public List<PackageIdentity> AdmDataBuildersVersions => admDataBuildersVersions;
        public List<PackageIdentity> AdmVersions => admVersions;

        /// <summary>
        /// Each Selected…Version setter stores the pick and then calls SyncSelectedVersion, so one
        /// choice drives the selections of the other modules; a null value would throw on
        /// value.Version.
        /// </summary>
        public PackageIdentity SelectedAdmDataBuildersVersion
        {
            get => selectedAdmDataBuilderVersion;
            set
            {
                selectedAdmDataBuilderVersion = value;
                RaisePropertyChanged(nameof(SelectedAdmDataBuildersVersion));
                MvxNotifyTask.Create(SyncSelectedVersion(value.Version, SupportedModules.AnalysisDataModelDataBuilders));
            }
        }

        public PackageIdentity SelectedAdmVersion
        {
            get => selectedAdmVersion;
            set
            {
                selectedAdmVersion = value;
                RaisePropertyChanged(nameof(SelectedAdmVersion));
                MvxNotifyTask.Create(SyncSelectedVersion(value.Version, SupportedModules.AnalysisDataModel));
            }
        }

        public List<PackageIdentity> SafVersions => safVersions;
        public PackageIdentity SelectedSafVersion
        {
            get => selectedSafVersion;
            set
            {
                selectedSafVersion = value;
                RaisePropertyChanged(nameof(SelectedSafVersion));
                MvxNotifyTask.Create(SyncSelectedVersion(value.Version, SupportedModules.Saf));
            }
        }

        public List<PackageIdentity> BimPlusVersions => bimPlusVersions;
        public PackageIdentity SelectedBimPlusVersion
        {
            get => selectedBimPlusVersion;
            set
            {
                selectedBimPlusVersion = value;
                RaisePropertyChanged(nameof(SelectedBimPlusVersion));
                MvxNotifyTask.Create(SyncSelectedVersion(value.Version, SupportedModules.BimPlus));
            }
        }

        public List<PackageIdentity> JsonVersions => jsonVersions;
        public PackageIdentity SelectedJsonVersion
        {
            get => selectedJsonVersion;
            set
            {
                selectedJsonVersion = value;
                RaisePropertyChanged(nameof(SelectedJsonVersion));
                MvxNotifyTask.Create(SyncSelectedVersion(value.Version, SupportedModules.Json));
            }
        }

        /// <summary>
        /// Each read of the property builds a new MvxAsyncCommand around the same execute method.
        /// </summary>
        public ICommand InstallVersionsCommand => new MvxAsyncCommand(InstallVersionsCommand_Execute);

        /// <summary>
        /// Installs the selected packages one after another in a fixed order: ADM, SAF, BIM+, JSON,
        /// ADM DataBuilders. Null selections are skipped. An exception from any install ends the
        /// command before later packages and before the restart prompt.
        /// </summary>
        private async Task InstallVersionsCommand_Execute(CancellationToken arg)
        {
            Log("Starting installation..." + Environment.NewLine);

            if (selectedAdmVersion != null)
            {
                Log($"Installing ADM {selectedAdmVersion.Version}...");
                // Every package comes from the selected feed's URL and goes into the Updates
                // folder under the current directory.
                await nugetService.InstallPackage(selectedNugetFeed.Url, selectedAdmVersion, Environment.CurrentDirectory + "/Updates", arg);
            }

            if (selectedSafVersion != null)
            {
                Log($"Installing SAF {selectedSafVersion.Version}...");
                await nugetService.InstallPackage(selectedNugetFeed.Url, selectedSafVersion, Environment.CurrentDirectory + "/Updates", arg);
            }

            if (selectedBimPlusVersion != null)
            {
                Log($"Installing BIM+ {selectedBimPlusVersion.Version}...");
                await nugetService.InstallPackage(selectedNugetFeed.Url, selectedBimPlusVersion, Environment.CurrentDirectory + "/Updates", arg);
            }

            if (selectedJsonVersion != null)
            {
                Log($"Installing JSON {selectedJsonVersion.Version}...");
                await nugetService.InstallPackage(selectedNugetFeed.Url, selectedJsonVersion, Environment.CurrentDirectory + "/Updates", arg);
            }

            if (selectedAdmDataBuilderVersion != null)
            {
                Log($"Installing ADM DataBuilders {selectedAdmDataBuilderVersion.Version}...");
                await nugetService.InstallPackage(selectedNugetFeed.Url, selectedAdmDataBuilderVersion, Environment.CurrentDirectory + "/Updates", arg);
            }

            Log("Finished installation.");

            // Declining the restart rereads the installed versions instead, so the displayed
            // versions are refreshed without restarting.
            var restart = MessageBox.Show("The application needs to be restarted in order to install the new version. Proceed?", "Restart", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
            if (restart)
            {
                eventService.Publish(new ApplicationRestartEvent());
            }
            else
            {
                await LoadInstalledVersions();
            }
        }

        /// <summary>
        /// Log entries are published as MessageEvents rather than written locally, so their display
        /// depends on the event subscribers.
        /// </summary>
        void Log(string entry)
        {
            eventService.Publish(new MessageEvent(entry));
        }

        /// <summary>
        /// Returns the assembly's ProductVersion when the file exists and the literal text "Not
        /// installed" otherwise, so callers always get display text and never a missing-file error.
        /// ProductVersion can be null for a file without a version resource.
        /// </summary>
        string GetVersion(string dll)
        {
            if (File.Exists(dll))
            {
                FileVersionInfo dllInfo = FileVersionInfo.GetVersionInfo(dll);
                return dllInfo.ProductVersion;
            }
            else
                return "Not installed";
        }

        /// <summary>
        /// Reads the six module assemblies in turn, records each version under its package id in
        /// installedVersions and raises the matching property change. The runs are sequential;
        /// nothing is awaited except the change notifications.
        /// </summary>
        async Task LoadInstalledVersions()
        {
            installedVersions = new List<InstalledVersion>();

            Log("Loading installed ADM version...");

            admVersion = GetVersion(admDllName);
            installedVersions.Add(new InstalledVersion("ModelExchanger.AnalysisDataModel", admVersion));
            await RaisePropertyChanged(nameof(AdmVersion));

            Log("Loading installed Excel version...");

            excelVersion = GetVersion(excelDllName);
            installedVersions.Add(new InstalledVersion("ModelExchanger.Excel", excelVersion));
            await RaisePropertyChanged(nameof(ExcelVersion));

            Log("Loading installed BIM+ version...");

            bimPlusVersion = GetVersion(bimPlusDllName);
            installedVersions.Add(new InstalledVersion("ModelExchanger.BimPlus", bimPlusVersion));
            await RaisePropertyChanged(nameof(BimPlusVersion));

            Log("Loading installed JSON version...");

            jsonVersion = GetVersion(jsonDllName);
            installedVersions.Add(new InstalledVersion("ModelExchanger.Json", jsonVersion));
            await RaisePropertyChanged(nameof(JsonVersion));

            Log("Loading installed ADM DataBuilders version...");

            admDataBuildersVersion = GetVersion(admDataBuilderDllName);
            installedVersions.Add(new InstalledVersion("ModelExchanger.AnalysisDataModel.DataBuilders", admDataBuildersVersion));
            await RaisePropertyChanged(nameof(AdmDataBuildersVersion));

            Log("Loading installed SAF SDK version...");

            safVersion = GetVersion(safDllName);
            // The SAF assembly is recorded under the package id StructuralAnalysisFormat, not a
            // ModelExchanger id.
            installedVersions.Add(new InstalledVersion("StructuralAnalysisFormat", safVersion));
            await RaisePropertyChanged(nameof(SafVersion));
        }

        /// <summary>
        /// Queries every visible feed for each module's package id, keeps only the selected feed's
        /// entries for each picker list and appends all results to availablePackages. With
        /// blockScreen the busy indicator is shown for the duration and cleared afterwards,
        /// including after a caught error.
        /// </summary>
        async Task LoadAvailableVersions(bool blockScreen = false)
        {
            if (blockScreen)
            {
                eventService.Publish(new IsBusyChangedEvent(true, "Working..."));
            }

            try
            {
                Log("Loading available ADM versions from " + SelectedNugetFeed.Id + "...");

                // ConfigureAwait(false) lets the code after each await continue on a thread-pool
                // thread rather than the calling context.
                var admPackages = await LoadAllVersions("ModelExchanger.AnalysisDataModel", NugetIncludePreRelease, CancellationToken.None).ConfigureAwait(false);
                // Example: if two feeds both return version 1.2.0, both results reach
                // availablePackages, but admVersions keeps only the one whose FeedUrl equals the
                // selected feed's URL.
                admVersions = admPackages.Where(x => x.FeedUrl == SelectedNugetFeed.Url).Select(x => x.Package).ToList();
                await RaisePropertyChanged(nameof(AdmVersions));

                availablePackages.AddRange(admPackages);

                Log("Loading available SAF versions from " + SelectedNugetFeed.Id + "...");

                // The query reads the field nugetIncludePreRelease directly, which holds the same
                // value that the NugetIncludePreRelease property returns.
                var safPackages = await LoadAllVersions("ModelExchanger.Excel", nugetIncludePreRelease, CancellationToken.None).ConfigureAwait(false);
                safVersions = safPackages.Where(x => x.FeedUrl == SelectedNugetFeed.Url).Select(x => x.Package).ToList();
                await RaisePropertyChanged(nameof(SafVersions));

                availablePackages.AddRange(safPackages);

                Log("Loading available BIM+ versions from " + SelectedNugetFeed.Id + "...");

                var bimPlusPackages = await LoadAllVersions("ModelExchanger.BimPlus", NugetIncludePreRelease, CancellationToken.None).ConfigureAwait(false);
                bimPlusVersions = bimPlusPackages.Where(x => x.FeedUrl == SelectedNugetFeed.Url).Select(x => x.Package).ToList();
                await RaisePropertyChanged(nameof(BimPlusVersions));

                availablePackages.AddRange(bimPlusPackages);

                Log("Loading available JSON versions from " + SelectedNugetFeed.Id + "...");

                var jsonPackages = await LoadAllVersions("ModelExchanger.Json", NugetIncludePreRelease, CancellationToken.None).ConfigureAwait(false);
                jsonVersions = jsonPackages.Where(x => x.FeedUrl == SelectedNugetFeed.Url).Select(x => x.Package).ToList();
                await RaisePropertyChanged(nameof(JsonVersions));

                availablePackages.AddRange(jsonPackages);

                Log("Loading available ADM DataBuilders versions from " + SelectedNugetFeed.Id + "...");

                var admDataBuilderPackages = await LoadAllVersions("ModelExchanger.AnalysisDataModel.DataBuilders", NugetIncludePreRelease, CancellationToken.None).ConfigureAwait(false);
                admDataBuildersVersions = admDataBuilderPackages.Where(x => x.FeedUrl == SelectedNugetFeed.Url).Select(x => x.Package).ToList();
                await RaisePropertyChanged(nameof(AdmDataBuildersVersions));

                availablePackages.AddRange(admDataBuilderPackages);
            }
            catch (Exception e)
            {
                MessageBox.Show("An error occurred while trying to load available versions: " + Environment.NewLine + e.Message , "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            if (blockScreen)
            {
                eventService.Publish(new IsBusyChangedEvent(false, "Working..."));
            }
        }

        /// <summary>
        /// Runs one FindPackagesByIdAsync per visible feed, in feed order, and wraps each result
        /// with its feed URL and an installed flag. The flag is true when installedVersions holds
        /// an entry with the same package id and version.
        /// </summary>
        private async Task<IEnumerable<NugetPackageResult>> LoadAllVersions(string packageId, bool includePreRelease, CancellationToken cancellationToken)
        {
            var packages = new List<NugetPackageResult>();

            // NugetFeeds already excludes hidden feeds, so this filter leaves the list unchanged.
            foreach (var feed in NugetFeeds.Where(x => !x.Hidden))
            {
                var results = await nugetService.FindPackagesByIdAsync(feed.Url, packageId, includePreRelease, cancellationToken).ConfigureAwait(false);
                packages.AddRange(results.Select(x => new NugetPackageResult()
                {
                    FeedUrl = feed.Url,
                    Package = x,
                    IsInstalled = installedVersions.Any(y => y.PackageId == x.Id && x.Version == y.Version)
                }));
            }

            return packages;
        }

        /// <summary>
        /// Tells SyncSelectedVersion which selection triggered the sync. Excel and AdvanceDesign
        /// have no branch of their own there, so passing either would update all five selections.
        /// </summary>
        enum SupportedModules
        {
            AnalysisDataModel,
            AnalysisDataModelDataBuilders,
            Excel,
            Saf,
            BimPlus,
            Json,
            AdvanceDesign
        }

        /// <summary>
        /// Aligns every other module's selection to the same version number that was just picked.
        /// Example: choosing ADM 2.1.0 sets SAF, BIM+, JSON and ADM DataBuilders to their 2.1.0
        /// entries where those exist. Modules without that version are set to null and logged, so
        /// the install command skips them.
        /// </summary>
        async Task SyncSelectedVersion(NuGetVersion version, SupportedModules module)
        {
            // Matching uses NuGetVersion equality against the lists from the last load, so a
            // version absent from the selected feed counts as missing.
            var admVersion = admVersions.FirstOrDefault(x => x.Version == version);
            var admDataBuilderVersion = admDataBuildersVersions.FirstOrDefault(x => x.Version == version);
            var safVersion = safVersions.FirstOrDefault(x => x.Version == version);
            var bimPlusVersion = bimPlusVersions.FirstOrDefault(x => x.Version == version);
            var jsonVersion = jsonVersions.FirstOrDefault(x => x.Version == version);

            // The triggering module is excluded so the user's own pick is not overwritten with its
            // lookup result.
            if (module != SupportedModules.AnalysisDataModel)
            {
                if (admVersion == null)
                {
                    Log($"No ADM version exists with version {version.Version}");
                    // Assigning backing fields instead of properties avoids running the setters,
                    // which would start a further SyncSelectedVersion for each module and cascade
                    // recursively.
                    selectedAdmVersion = null;
                }
                else
                {
                    selectedAdmVersion = admVersion;
                }

                // The change is raised by hand because the field assignment above bypasses the
                // property setter.
                await RaisePropertyChanged(nameof(SelectedAdmVersion));
            }

            if (module != SupportedModules.Saf)
            {
                if (safVersion == null)
                {
                    Log($"No SAF version exists with version {version.Version}");
                    selectedSafVersion = null;
                }
                else
                {
                    selectedSafVersion = safVersion;
                }

                await RaisePropertyChanged(nameof(SelectedSafVersion));
            }
            if (module != SupportedModules.BimPlus)
            {
                if (bimPlusVersion == null)
                {
                    Log($"No BIM+ version exists with version {version.Version}");
                    selectedBimPlusVersion = null;
                }
                else
                {
                    selectedBimPlusVersion = bimPlusVersion;
                }

                await RaisePropertyChanged(nameof(SelectedBimPlusVersion));
            }

            if (module != SupportedModules.Json)
            {
                if (jsonVersion == null)
                {
                    Log($"No JSON version exists with version {version.Version}");
                    selectedJsonVersion = null;
                }
                else
                {
                    selectedJsonVersion = jsonVersion;
                }

                await RaisePropertyChanged(nameof(SelectedJsonVersion));
            }

            if (module != SupportedModules.AnalysisDataModelDataBuilders)
            {
                if (admDataBuilderVersion == null)
                {
                    Log($"No ADM DataBuilders version exists with version {version.Version}");
                    selectedAdmDataBuilderVersion = null;
                }
                else
                {
                    selectedAdmDataBuilderVersion = admDataBuilderVersion;
                }

                await RaisePropertyChanged(nameof(SelectedAdmDataBuildersVersion));
            }
        }
    }
}
