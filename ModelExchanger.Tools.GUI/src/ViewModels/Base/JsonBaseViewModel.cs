/*
 * Supplies the shared setup for JSON view models: it checks and stores the select-file and GUI
 * event services and looks up the JSON module's bootstrapper, without creating a scope or
 * subscribing to module log events. Derived classes implement file selection and keep the chosen
 * file in File.
 */
using GarveNor;
using GarveNor.CodeContracts;
using GarveNor.IOC;


using log4net;
using Json.Integration.Bootstrapper;
using ModelExchanger.Tools.GUI.Extensions;
using ModelExchanger.Tools.GUI.Services.Interfaces;
using MvvmCross.ViewModels;
using Prism.Commands;
using System.IO;
using System.Windows.Input;

namespace ModelExchanger.Tools.GUI.ViewModels.Base
{
    public abstract class JsonBaseViewModel : MvxViewModel, IImportExportViewModel
    {
        #region Constructors

        protected JsonBaseViewModel(
            IBootstrapperOrchestrator bootstrapperOrchestrator,
            ISelectFileService selectFileService,
            Services.Interfaces.IEventService eventService)
        {
            bootstrapperOrchestrator.IsNotNull(nameof(bootstrapperOrchestrator));

            SelectFileService = selectFileService.IsNotNull(nameof(selectFileService));
            Bootstrapper = bootstrapperOrchestrator.GetBootstrapper(typeof(JsonModuleBootstrapper).Assembly);
            EventService = eventService.IsNotNull(nameof(eventService));
        }

        #endregion

        #region Fields

        protected readonly IBootstrapper Bootstrapper;
        protected readonly ISelectFileService SelectFileService;
        protected readonly Services.Interfaces.IEventService EventService;

        public string Key => "JSON";

        protected FileInfo File;

        #endregion

        #region Bindable Properties

        /// <summary>
        /// Shows "..." until File is set; being computed, it changes in bindings only when a
        /// derived class raises a notification for FileName.
        /// </summary>
        public string FileName => this.File?.Name ?? "...";

        #endregion

        #region Commands

        /// <summary>
        /// Each read builds a new DelegateCommand bound to the abstract handler.
        /// </summary>
        public ICommand SelectFileCommand =>
            new DelegateCommand(this.SelectFileCommand_Execute);

        #endregion

        #region Private / Protected

        protected abstract void SelectFileCommand_Execute();

        #endregion
    }
}
