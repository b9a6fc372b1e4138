/*
 * Supplies the shared setup for Excel view models: the constructor looks up the Excel module's
 * bootstrapper, creates a threaded scope, resolves that module's event service from it and routes
 * its log events to OnLogEvent. OnLogEvent shows non-debug events as Excel messages in the GUI and
 * writes all of them to log4net. Derived classes implement file selection and keep the chosen file
 * in File, which FileName displays.
 */
using GarveNor;
using GarveNor.CodeContracts;
using GarveNor.Events;
using GarveNor.IOC;


using log4net;
using ModelExchanger.Excel.Integration.Bootstrapper;
using ModelExchanger.Tools.GUI.Events;
using ModelExchanger.Tools.GUI.Extensions;
using ModelExchanger.Tools.GUI.Services.Interfaces;
using MvvmCross.ViewModels;
using Prism.Commands;
using System;
using System.IO;
using System.Windows.Input;

namespace ModelExchanger.Tools.GUI.ViewModels.Base
{
    public abstract class ExcelBaseViewModel : MvxViewModel
    {
        protected ExcelBaseViewModel(
            ISelectFileService selectFileService,
            IBootstrapperOrchestrator bootstrapperOrchestrator,
            Services.Interfaces.IEventService eventService,
            ILog logger
        )
        {
            bootstrapperOrchestrator.IsNotNull(nameof(bootstrapperOrchestrator));

            this.SelectFileService = selectFileService.IsNotNull(nameof(selectFileService));
            Bootstrapper = bootstrapperOrchestrator.GetBootstrapper(typeof(ExcelModuleBootstrapper).Assembly);
            this.EventService = eventService.IsNotNull(nameof(eventService));
            Logger = logger.IsNotNull(nameof(logger));

            Scope = Bootstrapper.CreateThreadedScope();
            ExcelEventService = Scope.GetService<GarveNor.Events.IEventService>();

            this.logEventSubscription = ExcelEventService.Subscribe<LogEvent>(OnLogEvent);
        }

        private void OnLogEvent(LogEvent e)
        {
            if (e.Severity != LogEvent.Level.Debug)
                this.EventService.Publish(MessageEvent.Excel(e));
            Logger.Logger.Log(GetType(), e.ToLog4NetLevel(), e.Message, null);
        }

        #region Fields

        protected readonly IBootstrapper Bootstrapper;
        protected readonly ISelectFileService SelectFileService;
        protected readonly Services.Interfaces.IEventService EventService;
        protected readonly GarveNor.Events.IEventService ExcelEventService;
        protected readonly IScopedServiceProvider Scope;
        private readonly IEventSubscription logEventSubscription;
        protected readonly ILog Logger;

        /// <summary>
        /// A fixed key, the same for every instance of every derived class.
        /// </summary>
        public string Key => "SAF";

        protected FileInfo File = null;

        #endregion

        #region Bindable Properties

        /// <summary>
        /// Shows "..." until File is set. It is computed and raises no notification of its own, so
        /// a derived class must raise one for FileName after setting File.
        /// </summary>
        public string FileName => this.File?.Name ?? "...";

        #endregion

        #region Commands

        /// <summary>
        /// A new DelegateCommand is built on each read and calls the derived class's file
        /// selection.
        /// </summary>
        public ICommand SelectFileCommand =>
            new DelegateCommand(this.SelectFileCommand_Execute);

        #endregion

        #region Private / Protected

        protected abstract void SelectFileCommand_Execute();

        #endregion
    }
}
