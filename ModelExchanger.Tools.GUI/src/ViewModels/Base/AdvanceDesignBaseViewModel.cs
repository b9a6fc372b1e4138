using GarveNor.CodeContracts;
using GarveNor.Events;
using GarveNor.IOC;
using log4net;
using ModelExchanger.AdvanceDesign.Integration.Bootstrapper;
using ModelExchanger.Tools.GUI.Events;
using ModelExchanger.Tools.GUI.Extensions;
using ModelExchanger.Tools.GUI.Services.Interfaces;
using MvvmCross.ViewModels;
using Prism.Commands;
using System.IO;
using System.Windows.Input;
using IEventService = ModelExchanger.Tools.GUI.Services.Interfaces.IEventService;

namespace ModelExchanger.Tools.GUI.ViewModels.Base
{
    /// <summary>
    /// Base ViewModel for AdvanceDesign.
    /// </summary>
    public abstract class AdvanceDesignBaseViewModel : MvxViewModel
    {
        #region Fields

        /// <summary>
        /// The bootstrapper
        /// </summary>
        protected readonly IBootstrapper Bootstrapper;
        /// <summary>
        /// The select file service
        /// </summary>
        protected readonly ISelectFileService SelectFileService;
        /// <summary>
        /// The event service
        /// </summary>
        protected readonly IEventService EventService;
        /// <summary>
        /// The scope
        /// </summary>
        protected readonly IScopedServiceProvider Scope;

        /// <summary>
        /// The conversion module's own event bus, resolved from its scope; distinct from the
        /// application's IEventService.
        /// </summary>
        private readonly GarveNor.Events.IEventService advanceDesignEventService;
        /// <summary>
        /// Kept so the subscription stays referenced for the lifetime of the view model.
        /// </summary>
        private readonly IEventSubscription logEventSubscription;
        /// <summary>
        /// The logger
        /// </summary>
        protected readonly ILog Logger;
        /// <summary>
        /// The file
        /// </summary>
        protected FileInfo? File = null;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AdvanceDesignBaseViewModel"/> class.
        /// </summary>
        /// <param name="selectFileService">The select file service.</param>
        /// <param name="bootstrapperOrchestrator">The bootstrapper orchestrator.</param>
        /// <param name="eventService">The event service.</param>
        /// <param name="logger">The logger.</param>
        protected AdvanceDesignBaseViewModel(ISelectFileService selectFileService,
                                             IBootstrapperOrchestrator bootstrapperOrchestrator,
                                             IEventService eventService,
                                             ILog logger)
        {
            // Checked first because GetBootstrapper is called on it before the other guards run.
            Guard.IsNotNull(bootstrapperOrchestrator, nameof(bootstrapperOrchestrator));
            this.SelectFileService = Guard.IsNotNull(selectFileService, nameof(selectFileService));
            // The bootstrapper is looked up by the assembly holding
            // AdvanceDesignModuleBootstrapper, tying this view model to that module.
            this.Bootstrapper = bootstrapperOrchestrator.GetBootstrapper(typeof(AdvanceDesignModuleBootstrapper).Assembly);
            this.EventService = Guard.IsNotNull(eventService, nameof(eventService));
            this.Logger = Guard.IsNotNull(logger, nameof(logger));
            // Long-lived scope held for the view model's lifetime so the module event service, and
            // the log subscription on it, stay alive.
            this.Scope = this.Bootstrapper.CreateThreadedScope();
            this.advanceDesignEventService = this.Scope.GetService<GarveNor.Events.IEventService>();
            this.logEventSubscription = this.advanceDesignEventService.Subscribe<LogEvent>(this.OnLogEvent);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the key.
        /// </summary>
        public string Key { get; } = "Advance Design";

        /// <summary>
        /// Gets the name of the selected file.
        /// </summary>
        public string FileName => this.File?.Name ?? "...";

        /// <summary>
        /// Gets the select file command.
        /// </summary>
        /// <value>
        /// The select file command.
        /// </value>
        public ICommand SelectFileCommand => new DelegateCommand(this.SelectFileCommand_Execute);

        #endregion Properties

        #region Methods

        /// <summary>
        /// Called when [log event].
        /// </summary>
        /// <param name="e">The <see cref="LogEvent" /> instance containing the event data.</param>
        protected void OnLogEvent(LogEvent e)
        {
            // Events with severity Debug are only written to the application log, never shown as
            // status messages.
            if (e.Severity != LogEvent.Level.Debug)
                this.EventService.Publish(MessageEvent.AdvanceDesign(e));
            // Every module log event reaches log4net, attributed to the concrete view model type.
            this.Logger.Logger.Log(this.GetType(), e.ToLog4NetLevel(), e.Message, null);
        }

        /// <summary>
        /// Selects the file command when its executed.
        /// </summary>
        protected abstract void SelectFileCommand_Execute();

        #endregion Methods
    }
}
