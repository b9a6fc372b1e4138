/*
 * Writes an analysis model to an Excel file picked in a save dialog. Export first makes sure the
 * model has a ModelInformation item. It can switch the model's system of units and transform it
 * into a chosen local coordinate system, and it revalidates the model when either option is on.
 * The scoped IExcelWriter then writes the model together with the parsed SAF version. Results are
 * reported as published Excel messages plus an already completed true or false task.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarveNor.Exceptions;
using GarveNor.IOC;
using log4net;
using MvvmCross.ViewModels;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.Excel.Conversion.Contracts;
using ModelExchanger.Tools.GUI.Events;
using ModelExchanger.Tools.GUI.Extensions;
using ModelExchanger.Tools.GUI.Models;
using ModelExchanger.Tools.GUI.Services.Implementation;
using ModelExchanger.Tools.GUI.Services.Interfaces;
using ModelExchanger.Tools.GUI.ViewModels.Base;

// ReSharper disable PossibleNullReferenceException

namespace ModelExchanger.Tools.GUI.ViewModels.ExportViewModels
{
    public class ExcelExportViewModel : ExcelBaseViewModel, IExportViewModel
    {
        private bool useMetricUnits = true;
        private bool changeSystemOfUnits = false;
        private bool changeLocalCoordinateSystem = false;
        private EnumSelectItem<LocalCoordinateSystem> selectedLocalCoordinateSystem;
        private string safVersion = "2.0.0";

        public ExcelExportViewModel(IBootstrapperOrchestrator bootstrapperOrchestrator, ISelectFileService selectFileService, IEventService eventService, ILog logger)
            : base(selectFileService, bootstrapperOrchestrator, eventService, logger)
        {
            // Builds one selectable item for each value that Enum.GetValues returns for
            // LocalCoordinateSystem, in that order.
            AvailableLocalCoordinateSystems = new ObservableCollection<EnumSelectItem<LocalCoordinateSystem>>(((LocalCoordinateSystem[])System.Enum.GetValues(typeof(LocalCoordinateSystem))).Select(item => new EnumSelectItem<LocalCoordinateSystem>(item)).ToList());
        }

        public Task<bool> Export(AnalysisModel model, CancellationToken token)
        {
            EventService.Publish(MessageEvent.Excel("Starting Excel export..."));

            // A model without ModelInformation gets a new one with a fresh Guid and the name
            // "Analytical model", so the unit checks below have an item to read.
            if (model.ModelInformation == null)
            {
                IAnalysisModelService service = Scope.GetService<IAnalysisModelService>();
                service.AddItemToModel(model, new ModelInformation(System.Guid.NewGuid(), "Analytical model"));
            }

            // The two checks run one after the other but cannot both fire. For example, Metric
            // with useMetricUnits false becomes Imperial, and the second check needs
            // useMetricUnits true, so the model stays Imperial.
            if (changeSystemOfUnits)
            {
                if (model.ModelInformation?.SystemOfUnits == SystemOfUnits.Metric && !useMetricUnits)
                {
                    model.ModelInformation.SystemOfUnits = SystemOfUnits.Imperial;
                }

                if (model.ModelInformation?.SystemOfUnits == SystemOfUnits.Imperial && useMetricUnits)
                {
                    model.ModelInformation.SystemOfUnits = SystemOfUnits.Metric;
                }
            }



            try
            {
                if (changeLocalCoordinateSystem)
                {
                    // If the option is on but nothing is selected, Export publishes the finish
                    // message and returns false before any file is created.
                    if (SelectedLocalCoordinateSystem == null)
                    {
                        EventService.Publish(MessageEvent.Excel("No local coordinate system selected."));
                        EventService.Publish(MessageEvent.Excel("Finished Excel export."));
                        return Task.FromResult(false);
                    }
                    LocalCoordinateSystem lcs = SelectedLocalCoordinateSystem.Value;
                    IAnalysisModelLocalCoordinateSystemTransformationService lcsService = Scope.GetService<IAnalysisModelLocalCoordinateSystemTransformationService>();
                    lcsService.Transform(model, lcs);
                }

                // Validation runs only when a unit or coordinate option is on; otherwise the model
                // goes to the writer as it came in.
                if (changeSystemOfUnits || changeLocalCoordinateSystem)
                {
                    IAnalysisModelService service = Scope.GetService<IAnalysisModelService>();
                    service.ValidateModel(model);
                    model.EnforceModelValidity();
                }

                // "2.0.0" parses to Version 2.0.0. A blank string leaves null for the writer, and
                // a malformed one makes Version.Parse throw an exception type that the catch below
                // does not handle.
                System.Version safVersionEnum = null;
                if (!string.IsNullOrWhiteSpace(safVersion))
                {
                    safVersionEnum = System.Version.Parse(safVersion);
                }

                IExcelWriter writer = Scope.GetService<IExcelWriter>();
                // The using block closes the stream after writing, even if the writer throws.
                using (FileStream fs = File.Create())
                {
                    writer.Write(fs, model,safVersionEnum);
                }
                EventService.Publish(MessageEvent.Excel("Finished Excel export."));
                return Task.FromResult(true);
            }
            catch (ModelExchangerException mee)
            {
                // A wrapped ValidationException shows only its own message, and any other cause
                // shows GetMessages of the outer exception. The finish message is published on
                // failure as well.
                if (mee.InnerException is ValidationException ve)
                {
                    EventService.Publish(MessageEvent.Excel(ve.Message));
                }
                else
                {
                    EventService.Publish(MessageEvent.Excel(mee.GetMessages()));
                }

                EventService.Publish(MessageEvent.Excel("Finished Excel export."));
                return Task.FromResult(false);
            }
        }

        /// <summary>
        /// Export is enabled only once a save path has been chosen.
        /// </summary>
        public bool CanExport()
        {
            return File != null;
        }

        /// <summary>
        /// After the save dialog, a change of FileName is raised so the view shows the newly chosen
        /// name.
        /// </summary>
        protected override void SelectFileCommand_Execute()
        {
            File = SelectFileService.SaveFile(SelectFileServiceFileFilter.Excel);
            RaisePropertyChanged(() => FileName);
        }

        public bool UseMetricUnits
        {
            get => useMetricUnits;
            set
            {
                useMetricUnits = value;
                RaisePropertyChanged(() => UseMetricUnits);
            }
        }

        public bool ChangeSystemOfUnits
        {
            get => changeSystemOfUnits;
            set
            {
                changeSystemOfUnits = value;
                RaisePropertyChanged(() => ChangeSystemOfUnits);
            }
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

        /// <summary>
        /// Filled once in the constructor with every enum value.
        /// </summary>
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

        public string SafVersion
        {
            get => safVersion;
            set
            {
                safVersion = value;
                RaisePropertyChanged(() => SafVersion);
            }
        }
    }
}
