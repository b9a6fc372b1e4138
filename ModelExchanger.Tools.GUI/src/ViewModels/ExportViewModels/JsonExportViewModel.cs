/*
 * Writes an analysis model to a JSON file picked in a save dialog. Export works inside a threaded
 * service scope created from the Bootstrapper, and it adds ModelInformation when the model lacks
 * it. It can transform the model into the selected local coordinate system and revalidate it, and
 * it then streams the model into the file through the scoped IJsonExportService. Results are
 * reported as published JSON messages plus an already completed true or false task.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarveNor.Exceptions;
using GarveNor.IOC;
using MvvmCross.ViewModels;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.Json.Conversion.Contracts;
using ModelExchanger.Tools.GUI.Events;
using ModelExchanger.Tools.GUI.Extensions;
using ModelExchanger.Tools.GUI.Models;
using ModelExchanger.Tools.GUI.Services.Implementation;
using ModelExchanger.Tools.GUI.Services.Interfaces;
using ModelExchanger.Tools.GUI.ViewModels.Base;

// ReSharper disable PossibleNullReferenceException

namespace ModelExchanger.Tools.GUI.ViewModels.ExportViewModels
{
    public class JsonExportViewModel : JsonBaseViewModel, IExportViewModel
    {
        private bool changeLocalCoordinateSystem = false;
        private EnumSelectItem<LocalCoordinateSystem> selectedLocalCoordinateSystem;

        public JsonExportViewModel(IBootstrapperOrchestrator bootstrapperOrchestrator, ISelectFileService selectFileService, IEventService eventService)
            : base(bootstrapperOrchestrator, selectFileService, eventService)
        {
            // Builds one selectable item for each value that Enum.GetValues returns for
            // LocalCoordinateSystem, in that order.
            AvailableLocalCoordinateSystems = new ObservableCollection<EnumSelectItem<LocalCoordinateSystem>>(((LocalCoordinateSystem[])System.Enum.GetValues(typeof(LocalCoordinateSystem))).Select(item => new EnumSelectItem<LocalCoordinateSystem>(item)).ToList());
        }

        protected override void SelectFileCommand_Execute()
        {
            // After the save dialog, a change of FileName is raised so the view shows the newly
            // chosen name.
            File = SelectFileService.SaveFile(SelectFileServiceFileFilter.Json);
            RaisePropertyChanged(() => FileName);
        }

        public Task<bool> Export(AnalysisModel model, CancellationToken token)
        {
            EventService.Publish(MessageEvent.Json("Starting JSON export..."));

            try
            {
                // Services come from this scope and not from the view model's Scope. The scope is
                // disposed when the block ends, including on the early return and on exceptions.
                using (IScopedServiceProvider serviceProvider = Bootstrapper.CreateThreadedScope())
                {
                    IAnalysisModelService service = serviceProvider.GetService<IAnalysisModelService>();
                    if (model.ModelInformation == null)
                    {
                        // A missing ModelInformation is replaced by a new one with a fresh Guid
                        // and the name "Analytical model".
                        service.AddItemToModel(model, new ModelInformation(System.Guid.NewGuid(), "Analytical model"));
                    }

                    // A transformed model is validated again before writing. An untransformed
                    // model is exported as it is. Without a selection the export stops and returns
                    // false.
                    if (changeLocalCoordinateSystem)
                    {
                        if (selectedLocalCoordinateSystem == null)
                        {
                            EventService.Publish(MessageEvent.Json("No local coordinate system selected."));
                            EventService.Publish(MessageEvent.Json("Finished JSON export."));
                            return Task.FromResult(false);
                        }
                        IAnalysisModelLocalCoordinateSystemTransformationService lcsService = serviceProvider.GetService<IAnalysisModelLocalCoordinateSystemTransformationService>();
                        lcsService.Transform(model, selectedLocalCoordinateSystem.Value);

                        service.ValidateModel(model);
                        model.EnforceModelValidity();
                    }

                    IJsonExportService exporter = serviceProvider.GetService<IJsonExportService>();

                    // The stream is closed at the end of the using block, before the scope is
                    // disposed and before the finish message is published.
                    using (FileStream fs = File.Create())
                    {
                        exporter.Export(model, fs);
                    }
                }

                EventService.Publish(MessageEvent.Json("Finished JSON export."));
                return Task.FromResult(true);
            }
            catch (ModelExchangerException mee)
            {
                // A wrapped ValidationException shows only its own message, and any other cause
                // shows GetMessages of the outer exception. "Finished JSON export." is still
                // published, and the result is false.
                if (mee.InnerException is ValidationException ve)
                {
                    EventService.Publish(MessageEvent.Json(ve.Message));
                }
                else
                {
                    EventService.Publish(MessageEvent.Json(mee.GetMessages()));
                }

                EventService.Publish(MessageEvent.Json("Finished JSON export."));
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Only a chosen file is required here; a missing coordinate system selection is caught
        /// later, inside Export.
        /// </summary>
        public bool CanExport()
        {
            return File != null;
        }

        public bool ChangeLocalCoordinateSystem
        {
            get => changeLocalCoordinateSystem;
            set
            {
                changeLocalCoordinateSystem = value;
                RaisePropertyChanged(() => ChangeLocalCoordinateSystem);
            }
        }

        public ObservableCollection<EnumSelectItem<LocalCoordinateSystem>> AvailableLocalCoordinateSystems { get; set; }
        public EnumSelectItem<LocalCoordinateSystem> SelectedLocalCoordinateSystem
        {
            get => selectedLocalCoordinateSystem;
            set
            {
                selectedLocalCoordinateSystem = value;
                RaisePropertyChanged(() => SelectedLocalCoordinateSystem);
            }
        }
    }
}
