/*
 * Reads an analysis model from the selected Excel file and tracks whether that read passed
 * validation, reporting progress as Excel message events. Validate opens the file, passes it to a
 * scoped IExcelReader together with the two user options, caches the ImportResult and sets
 * IsValidated. Import reuses the cached result and validates first when needed. Picking a new file
 * clears the cache and the validated flag, so the next Import reads the new file.
 */
using log4net;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using GarveNor;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.Excel.Conversion.Contracts;
using Microsoft.Win32;
using ModelExchanger.Tools.GUI.Events;
using ModelExchanger.Tools.GUI.Extensions;
using ModelExchanger.Tools.GUI.Services.Implementation;
using ModelExchanger.Tools.GUI.Services.Interfaces;
using ModelExchanger.Tools.GUI.ViewModels.Base;
using System.Linq;
using GarveNor.IOC;
using ModelExchanger.Tools.GUI.Converters;
using GarveNor.Exceptions;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.Tools.GUI.ViewModels.ImportViewModels
{
    public class ExcelImportViewModel : ExcelBaseViewModel, IImportViewModel
    {
        #region Fields

        /// <summary>
        /// This holds the whole reader result; Import returns only its AnalysisModel. It is null
        /// before the first successful read and after a new file is selected.
        /// </summary>
        private ImportResult importedData;
        private bool isValidated;
        /// <summary>
        /// This is passed to the reader as AreRelConnectsSurfaceEdgeEdgeIndexesZeroBased. Changing
        /// it does not reset IsValidated, so a cached result keeps the setting it was read with.
        /// </summary>
        private bool relConnectsSurfaceEdgeIndexesAre0Based;
        /// <summary>
        /// When false, the reader is asked to throw for an invalid model
        /// (ThrowExceptionForInvalidModel). When true, it is asked to allow one
        /// (AllowInvalidModel).
        /// </summary>
        private bool allowInvalidModels;

        #endregion

        public ExcelImportViewModel(ISelectFileService selectFileService, IBootstrapperOrchestrator bootstrapperOrchestrator, IEventService eventService, ILog logger) : base(selectFileService,bootstrapperOrchestrator, eventService,logger)
        {
        }

        #region Properties

        public bool IsValidated
        {
            get => isValidated; set
            {
                isValidated = value;
                RaisePropertyChanged();
            }
        }

        public bool RelConnectsSurfaceEdgeIndexesAre0Based
        {
            get => relConnectsSurfaceEdgeIndexesAre0Based;
            set
            {
                relConnectsSurfaceEdgeIndexesAre0Based = value;
                RaisePropertyChanged();
            }
        }

        public bool AllowInvalidModels
        {
            get => allowInvalidModels;
            set
            {
                allowInvalidModels = value;
                RaisePropertyChanged();
            }
        }

        #endregion

        #region Methods

        public async Task<AnalysisModel> Import(CancellationToken token)
        {
            EventService.Publish<MessageEvent>(MessageEvent.Excel("Starting import..."));

            // A missing result or a failed or reset validation triggers a new read before
            // returning.
            if (importedData == null || this.IsValidated == false)
            {
                await Validate(token);
            }

            EventService.Publish<MessageEvent>(MessageEvent.Excel("Finished import."));
            // The null-conditional operator makes this return null instead of throwing when
            // validation failed without ever storing a result.
            return importedData?.AnalysisModel;
        }

        public bool CanImport => CanValidate && this.IsValidated;

        public async Task Validate(CancellationToken token)
        {
            EventService.Publish<MessageEvent>(MessageEvent.Excel("Starting validation..."));
            try
            {
                IExcelReader reader = Scope.GetService<IExcelReader>();
                // The file is opened read-only. FileShare.ReadWrite lets the open succeed even if
                // another process still has the workbook open for writing.
                using (FileStream stream = File.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // The options are built fresh on every call, so the current checkbox values
                    // apply to each read.
                    importedData = reader.Read(stream,new ()
                    {
                        Validity = AllowInvalidModels ? AnalysisModelImportValidity.AllowInvalidModel : AnalysisModelImportValidity.ThrowExceptionForInvalidModel,
                         AreRelConnectsSurfaceEdgeEdgeIndexesZeroBased = RelConnectsSurfaceEdgeIndexesAre0Based
                    });
                }
                EventService.Publish<MessageEvent>(MessageEvent.Excel("Finished validation. No issues detected"));

                if (importedData.ValidationResults.Any())
                {
                    EventService.Publish<MessageEvent>(MessageEvent.Excel(
                        GarveNor.FluentValidation.ValidationResult.Format(importedData.ValidationResults)));
                }
                this.IsValidated = true;
            }
            catch (GarveNor.Exceptions.ModelExchangerException mee)
            {
                // An inner ValidationException means the model broke its rules, so only that
                // message is shown. Any other cause is reported through mee.GetMessages().
                var inner = mee.InnerException;
                if (inner is GarveNor.Exceptions.ValidationException ve)
                {
                    EventService.Publish<MessageEvent>(MessageEvent.Excel($"{ve.Message}"));
                    EventService.Publish<MessageEvent>(MessageEvent.Excel("Finished validation with validation errors."));
                }
                else
                {
                    EventService.Publish<MessageEvent>(MessageEvent.Excel($"{mee.GetMessages()}"));
                    EventService.Publish<MessageEvent>(MessageEvent.Excel("Finished validation. Module threw an error."));
                }
                this.IsValidated = false;
            }
            // Raised on both outcomes because CanImport depends on IsValidated. Other exception
            // types, such as I/O errors from opening the file, are not caught and skip this line.
            await RaisePropertyChanged(nameof(CanImport));
        }

        /// <summary>
        /// Only a file is required here, unlike BimPlus, which needs three selections.
        /// </summary>
        public bool CanValidate => File != null;

        #endregion

        protected override void SelectFileCommand_Execute()
        {
            File = SelectFileService.SelectFile(SelectFileServiceFileFilter.Excel);
            // Resetting the flag and the cached result makes CanImport false and forces Import to
            // read the newly chosen file. CanValidate derives from File, so its change is
            // announced by hand below.
            IsValidated = false;
            importedData = null;
            RaisePropertyChanged(nameof(FileName));
            RaisePropertyChanged(nameof(CanValidate));
            EventService.Publish(new CanImportBeValidatedChangedEvent());
        }
    }
}
