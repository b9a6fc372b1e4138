/*
 * Logs in to BIM+ and drives a cascading team, project, division and revision selection that
 * targets an import or export. The constructor resolves the BIM+ client and the module's own event
 * service from a scope of the BIM+ bootstrapper, and forwards that module's log events to the GUI
 * event service and log4net. Initialize reads defaults from settings, builds ConnectionInfo and
 * authenticates when credentials are present; a successful login runs SetDefaults, which walks the
 * levels in order. Each selection setter clears the levels below it, writes its id into
 * ConnectionInfo and loads the next level in the background.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using GarveNor;
using GarveNor.CodeContracts;
using GarveNor.Events;
using GarveNor.IOC;
using log4net;
using ModelExchanger.BimPlus.Client.Contracts;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.Integration.Bootstrapper;
using ModelExchanger.Tools.GUI.Events;
using ModelExchanger.Tools.GUI.Extensions;
using ModelExchanger.Tools.GUI.Services.Interfaces;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace ModelExchanger.Tools.GUI.ViewModels.Base
{
    public abstract class BimPlusBaseViewModel : MvxViewModel, IImportExportViewModel
    {
        protected BimPlusBaseViewModel(
            IBootstrapperOrchestrator bootstrapperOrchestrator,
            IApplicationSettings settings,
            Services.Interfaces.IEventService eventService,
            ILog logger
        )
        {
            bootstrapperOrchestrator.IsNotNull(nameof(bootstrapperOrchestrator));
            this.cancellationTokenSource = new CancellationTokenSource();

            this.Settings = settings.IsNotNull(nameof(settings));
            Bootstrapper = bootstrapperOrchestrator.GetBootstrapper(typeof(BimPlusModuleBootstrapper).Assembly);
            EventService = eventService.IsNotNull(nameof(EventService));

            // The scope is created once per view model; the client and the module event service
            // below both come from it.
            Scope = this.Bootstrapper.CreateAsyncScope();
            BimPlusClient = Scope.GetService<IBimPlusClient>();
            BimPlusEventService = Scope.GetService<GarveNor.Events.IEventService>();

            // Routes every LogEvent raised on the module's event service into OnLogEvent; the
            // returned handle is held in a field.
            this.logEventSubscription = BimPlusEventService.Subscribe<LogEvent>(OnLogEvent);
            Logger = logger.IsNotNull(nameof(logger));
        }

        public override async Task Initialize()
        {
            this.username = this.Settings.BimPlusUsername;
            this.password = this.Settings.BimPlusPassword;
            this.defaultProjectName = this.Settings.BimPlusProject;
            this.defaultDivisionName = this.Settings.BimPlusDivision;
            // A blank team slug falls back to a fixed slug, so defaultTeamSlug is never blank
            // after this point.
            this.defaultTeamSlug = string.IsNullOrWhiteSpace(this.Settings.BimPlusTeamSlug)
                ? "default-team-example"
                : this.Settings.BimPlusTeamSlug;
            // A blank URL falls back to the first key of AvailableApis, the first endpoint listed
            // there.
            this.defaultApiUrl = string.IsNullOrWhiteSpace(this.Settings.BimPlusUrl)
                ? this.AvailableApis.First().Key
                : this.Settings.BimPlusUrl;
            // Assigns the backing field, not SelectedApi: the setter writes to ConnectionInfo,
            // which is still null here, and would try to log out.
            this.selectedApi = this.defaultApiUrl;

            this.EventService.Publish(MessageEvent.BimPlus("Initializing section..."));
            // ConnectionInfo is created once and afterwards only changed in place by the selection
            // setters, SetDefaults and LogoutAsync.
            this.ConnectionInfo = new BimPlusApiConnectionInfo(
                this.username,
                this.password,
                false,
                this.defaultApiUrl,
                null,
                this.defaultTeamSlug)
            {
                SkipResults = true
            };

            // if no username or password is provided, don't authenticate
            if (string.IsNullOrWhiteSpace(this.username) && string.IsNullOrWhiteSpace(this.password))
            {
                await base.Initialize();
                this.EventService.Publish(MessageEvent.BimPlus("Finished initializing section."));
                return;
            }

            // Reached when at least one of username or password is set. Authentication failures
            // are caught inside, so base.Initialize and the final message still run.
            await this.AuthenticateCommand_Execute(CancellationToken.None);
            await base.Initialize();
            this.EventService.Publish(MessageEvent.BimPlus("Finished initializing section."));
        }

        /// <summary>
        /// Executed when a log event is fired
        /// </summary>
        private void OnLogEvent(LogEvent e)
        {
            // Debug events go only to log4net; every other level is also shown as a BIM+ message
            // in the GUI.
            if (e.Severity != LogEvent.Level.Debug)
                this.EventService.Publish(MessageEvent.BimPlus(e));
            // The underlying log4net logger is used so the level converted from the LogEvent can
            // be passed directly, with the view model's runtime type as the caller type.
            Logger.Logger.Log(GetType(), e.ToLog4NetLevel(), e.Message, null);
        }

        #region Fields

        protected readonly IBootstrapper Bootstrapper;
        protected readonly IApplicationSettings Settings;
        protected readonly IScopedServiceProvider Scope;
        protected readonly IBimPlusClient BimPlusClient;
        protected readonly Services.Interfaces.IEventService EventService;
        protected readonly GarveNor.Events.IEventService BimPlusEventService;
        private readonly IEventSubscription logEventSubscription;
        protected readonly ILog Logger;

        /// <summary>
        /// Its token is passed to every load and to the logout started from SelectedApi.
        /// </summary>
        protected readonly CancellationTokenSource cancellationTokenSource;

        private string username;
        private string password;
        private string defaultProjectName;
        private string defaultDivisionName;
        private string defaultTeamSlug;
        private string defaultApiUrl;

        #endregion

        #region Bindable Properties

        /// <summary>
        /// A new dictionary is built on each read; keys are API URLs and values their display
        /// names, and Initialize uses the first key as the fallback URL.
        /// </summary>
        public Dictionary<string, string> AvailableApis => new Dictionary<string, string>
        {
            { "https://api-dev.bimplus.net", "BIM+ Development" },
            { "https://api-stage.bimplus.net", "BIM+ Staging" },
            { "https://api.bimplus.net", "BIM+ Production" }
        };

        private string selectedApi;
        public string SelectedApi
        {
            get => this.selectedApi;
            set
            {
                this.selectedApi = value;
                RaisePropertyChanged("SelectedApi");

                ConnectionInfo.ApiUrl = this.selectedApi;

                // An existing session belongs to the old URL: logout is started in the background
                // and IsAuthenticated drops to false at once, without waiting for it, so the user
                // has to authenticate again.
                if (IsAuthenticated)
                {
                    MvxNotifyTask.Create(this.LogoutAsync(this.cancellationTokenSource.Token));
                    IsAuthenticated = false;
                }
            }
        }

        public BimPlusApiConnectionInfo ConnectionInfo { get; set; }

        private BimPlusApiTeam selectedTeam;
        public BimPlusApiTeam SelectedTeam
        {
            get => this.selectedTeam;
            set
            {
                this.selectedTeam = value;
                RaisePropertyChanged("SelectedTeam");

                // reset project and division
                Projects.Clear();
                // Setting null runs the project setter, which clears divisions and sets
                // SelectedDivision to null, which clears revisions; each step also starts a
                // background load that, with no parent selected, only resets its level again.
                SelectedProject = null;

                ConnectionInfo.TeamSlug = this.selectedTeam?.Slug;
                // GetProjectsAsync receives no team argument, so the slug set on the client is the
                // only team information this class hands to that load.
                BimPlusClient.TeamSlug = this.selectedTeam?.Slug;

                // MvxNotifyTask starts the load without awaiting it, so the setter returns before
                // Projects is refilled.
                MvxNotifyTask.Create(this.LoadProjects);
            }
        }

        private BimPlusApiProject selectedProject;
        public BimPlusApiProject SelectedProject
        {
            get => this.selectedProject;
            set
            {
                this.selectedProject = value;
                RaisePropertyChanged("SelectedProject");

                // reset division
                Divisions.Clear();
                SelectedDivision = null;

                // LoadDivisions reads the selected project itself, not ConnectionInfo, so it does
                // not depend on ProjectId being written first.
                MvxNotifyTask.Create(this.LoadDivisions);

                ConnectionInfo.ProjectId = this.selectedProject?.Id;
            }
        }

        private BimPlusApiDivision selectedDivision;
        public BimPlusApiDivision SelectedDivision
        {
            get => this.selectedDivision;
            set
            {
                this.selectedDivision = value;
                RaisePropertyChanged("SelectedDivision");

                // reset revisoin
                SelectedRevision = null;
                Revisions.Clear();

                MvxNotifyTask.Create(this.LoadRevisions);

                ConnectionInfo.DivisionId = value?.Id;
            }
        }

        private BimPlusApiRevision selectedRevision;
        public BimPlusApiRevision SelectedRevision
        {
            get => this.selectedRevision;
            set
            {
                this.selectedRevision = value;
                RaisePropertyChanged("SelectedRevision");

                ConnectionInfo.RevisionNumber = value?.RevisionNumber;
                // Published on every change, including to null, so listeners can re-check whether
                // an import can be validated.
                this.EventService.Publish(new CanImportBeValidatedChangedEvent());
            }
        }

        private MvxObservableCollection<BimPlusApiTeam> teams = new MvxObservableCollection<BimPlusApiTeam>();
        public MvxObservableCollection<BimPlusApiTeam> Teams
        {
            get => this.teams;
            set
            {
                this.teams = value;
                RaisePropertyChanged("Teams");
            }
        }

        private MvxObservableCollection<BimPlusApiProject> projects = new MvxObservableCollection<BimPlusApiProject>();
        public MvxObservableCollection<BimPlusApiProject> Projects
        {
            get => this.projects;
            set
            {
                this.projects = value;
                RaisePropertyChanged("Projects");
            }
        }

        private MvxObservableCollection<BimPlusApiDivision> divisions = new MvxObservableCollection<BimPlusApiDivision>();
        public MvxObservableCollection<BimPlusApiDivision> Divisions
        {
            get => this.divisions;
            set
            {
                this.divisions = value;
                RaisePropertyChanged("Divisions");
            }
        }

        private MvxObservableCollection<BimPlusApiRevision> revisions = new MvxObservableCollection<BimPlusApiRevision>();
        public MvxObservableCollection<BimPlusApiRevision> Revisions
        {
            get => this.revisions;
            set
            {
                this.revisions = value;
                RaisePropertyChanged("Revisions");
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// A new MvxAsyncCommand is created on each read; it passes its own cancellation token to
        /// the handler.
        /// </summary>
        public ICommand AuthenticateCommand =>
            new MvxAsyncCommand(this.AuthenticateCommand_Execute);

        /// <summary>
        /// Authenticates with ConnectionInfo, logging out first if a session exists, then loads and
        /// selects the configured defaults. Any exception, from login or from SetDefaults, is
        /// reported as an authentication failure and leaves IsAuthenticated false.
        /// </summary>
        private async Task AuthenticateCommand_Execute(CancellationToken arg)
        {
            try
            {
                if (IsAuthenticated)
                    await this.BimPlusClient.LogOutAsync(arg);

                this.EventService.Publish(MessageEvent.BimPlus("Authenticating..."));

                await this.BimPlusClient.AuthenticateAsync(ConnectionInfo, arg);

                this.EventService.Publish(MessageEvent.BimPlus("Successfully authenticated!"));

                // Must be set before SetDefaults: each Load method checks isAuthenticated and
                // would otherwise clear its list instead of loading.
                IsAuthenticated = true;
                await SetDefaults();
            }
            catch (Exception e)
            {
                this.EventService.Publish(MessageEvent.BimPlus("Failed to authenticate with BIM+: " + e.Message));
                IsAuthenticated = false;
            }
        }

        #endregion

        private bool isAuthenticated;
        /// <summary>
        /// Only stores the flag and notifies bindings; logging in and out happens in
        /// AuthenticateCommand_Execute and SelectedApi.
        /// </summary>
        public bool IsAuthenticated
        {
            get => this.isAuthenticated;
            set
            {
                this.isAuthenticated = value;
                RaisePropertyChanged("IsAuthenticated");
            }
        }

        #region Private

        /// <summary>
        /// Selects the configured default team, project, model and revision
        /// </summary>
        private async Task SetDefaults()
        {
            await LoadTeams();
            if (!string.IsNullOrWhiteSpace(this.defaultTeamSlug))
            {
                // SingleOrDefault throws if two teams share the slug; the exception ends
                // SetDefaults and is caught in AuthenticateCommand_Execute. No match leaves the
                // team null.
                this.selectedTeam = this.teams.SingleOrDefault(x => x.Slug == this.defaultTeamSlug);
                ConnectionInfo.TeamSlug = this.selectedTeam?.Slug;
                await RaisePropertyChanged("SelectedTeam");
            }
            if (SelectedTeam != null)
            {
                await LoadProjects();
                if (!string.IsNullOrWhiteSpace(this.defaultProjectName))
                {
                    // Projects and divisions are matched by name, so the same duplicate rule
                    // applies.
                    this.selectedProject = this.projects.SingleOrDefault(x => x.Name == this.defaultProjectName);
                    ConnectionInfo.ProjectId = this.selectedProject?.Id;
                    await RaisePropertyChanged("SelectedProject");
                }
            }
            if (SelectedProject != null)
            {
                await LoadDivisions();
                if (!string.IsNullOrWhiteSpace(this.defaultDivisionName))
                {
                    this.selectedDivision = this.divisions.SingleOrDefault(x => x.Name == this.defaultDivisionName);
                    ConnectionInfo.DivisionId = this.selectedDivision?.Id;
                    await RaisePropertyChanged("SelectedDivision");
                }
            }
            if (SelectedDivision != null)
            {
                await LoadRevisions();
                // Revisions are sorted newest first, so this picks the highest number: loaded 1,
                // 3, 2 becomes 3, 2, 1 and 3 is chosen. The setter is used here so ConnectionInfo
                // and the import check event are updated.
                SelectedRevision = this.revisions.FirstOrDefault();
            }
        }

        /// <summary>
        /// Load methods replace the collection instance rather than filling it, then raise the
        /// property's change notification so bindings pick up the new list; while logged out they
        /// clear the current list and selection instead.
        /// </summary>
        private async Task LoadTeams()
        {
            if (!this.isAuthenticated)
            {
                Teams.Clear();
                // Setting null runs the team setter, which clears projects and starts a project
                // load in the background.
                SelectedTeam = null;
            }
            else
            {
                this.EventService.Publish(MessageEvent.BimPlus("Loading teams..."));
                this.teams = new MvxObservableCollection<BimPlusApiTeam>(await BimPlusClient.GetTeamsAsync(this.cancellationTokenSource.Token));
                this.EventService.Publish(MessageEvent.BimPlus($"Loaded {Teams.Count} teams."));
            }

            await RaisePropertyChanged("Teams");
        }

        private async Task LoadProjects()
        {
            if (!this.isAuthenticated)
            {
                Projects.Clear();
                SelectedProject = null;
            }
            else
            {
                this.EventService.Publish(MessageEvent.BimPlus("Loading projects..."));
                this.projects = new MvxObservableCollection<BimPlusApiProject>(await BimPlusClient.GetProjectsAsync(this.cancellationTokenSource.Token));
                this.EventService.Publish(MessageEvent.BimPlus($"Loaded {Projects.Count} projects."));
            }

            await RaisePropertyChanged("Projects");
        }

        private async Task LoadDivisions()
        {
            if (!this.isAuthenticated)
            {
                SelectedDivision = null;
                Divisions.Clear();
            }
            else
            {
                // Without a project the method returns before notifying, leaving the current
                // Divisions list in place.
                if (this.selectedProject == null)
                {
                    SelectedDivision = null;
                    return;
                }

                this.EventService.Publish(MessageEvent.BimPlus("Loading models..."));
                this.divisions = new MvxObservableCollection<BimPlusApiDivision>(await BimPlusClient.GetDivisionsAsync(SelectedProject.Id, this.cancellationTokenSource.Token));
                this.EventService.Publish(MessageEvent.BimPlus($"Loaded {Divisions.Count} models..."));
            }

            await RaisePropertyChanged("Divisions");
        }

        private async Task LoadRevisions()
        {
            if (!this.isAuthenticated)
            {
                Revisions.Clear();
                SelectedRevision = null;
            }
            else
            {
                if (SelectedDivision == null)
                {
                    SelectedRevision = null;
                    return;
                }

                this.EventService.Publish(MessageEvent.BimPlus("Loading revisions..."));
                var revs = await BimPlusClient.GetDivisionRevisionsAsync(SelectedDivision.Id, this.cancellationTokenSource.Token);
                this.revisions = new MvxObservableCollection<BimPlusApiRevision>(revs.OrderByDescending(x => x.RevisionNumber));

                this.EventService.Publish(MessageEvent.BimPlus($"Loaded {Revisions.Count} revisions."));
            }

            await RaisePropertyChanged("Revisions");
        }

        /// <summary>
        /// Logs the client out, then drops the stored access token and marks it as expiring now
        /// with zero seconds remaining, so ConnectionInfo no longer carries the previous token.
        /// </summary>
        private async Task LogoutAsync(CancellationToken token)
        {
            await BimPlusClient.LogOutAsync(token);
            ConnectionInfo.AccessToken = null;
            ConnectionInfo.AccessTokenExpiresOn = DateTime.Now;
            ConnectionInfo.AccessTokenExpiresInSeconds = 0L;
        }

        #endregion
    }
}
