/*
 * Loads an analysis model from the selected JSON file and tracks whether that load passed
 * validation, reporting progress as Json message events. Validate runs the file read through a
 * scoped IJsonImportService on a thread-pool thread, caches the model and sets IsValidated. Import
 * reuses the cached model and validates first when needed. Selecting another file clears the cache
 * and the flag.
 */
using log4net;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.Json.Conversion.Contracts;
using Microsoft.Win32;
using ModelExchanger.Tools.GUI.Events;
using ModelExchanger.Tools.GUI.Extensions;
using ModelExchanger.Tools.GUI.Services.Implementation;
using ModelExchanger.Tools.GUI.Services.Interfaces;
using ModelExchanger.Tools.GUI.ViewModels.Base;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarveNor.IOC;
using ModelExchanger.Tools.GUI.Converters;

namespace ModelExchanger.Tools.GUI.ViewModels.ImportViewModels
{
    public class JsonImportViewModel : JsonBaseViewModel, IImportViewModel
    {
        #region Fields

        /// <summary>
        /// Assigned only by a successful import. It is reset to null when a new file is selected.
        /// </summary>
        private AnalysisModel importedData;
        private bool isValidated;

        #endregion

        public JsonImportViewModel(
            IBootstrapperOrchestrator orchestrator,
            ISelectFileService fileService,
            IEventService eventService) : base(orchestrator,fileService,eventService)
        {
        }
        #region Properties

        public bool IsValidated
        {
            get => isValidated; set
            {
                isValidated = value;
                this.RaisePropertyChanged();
            }
        }
        #endregion

        #region Methods

        public async Task<AnalysisModel> Import(CancellationToken token)
        {
            EventService.Publish<MessageEvent>(MessageEvent.Json("Starting import..."));

            // A missing model or a failed or reset validation triggers a new load. If that load
            // fails, the field is returned as it stands, which is null after a fresh file
            // selection.
            if (importedData == null || this.IsValidated == false)
            {
                await Validate(token);
            }

            EventService.Publish<MessageEvent>(MessageEvent.Json("Finished import."));
            return importedData;
        }

        public bool CanImport => CanValidate && this.IsValidated;

        public async Task Validate(CancellationToken token)
        {
             // All of the file reading and message publishing happens on a thread-pool thread.
             // That includes the IsValidated setter and its change notification.
             await Task.Run(() =>
            {
                EventService.Publish<MessageEvent>(MessageEvent.Json("Starting validation..."));
                try
                {
                    // The scope is created and disposed inside the background work, so the import
                    // service's lifetime matches a single load.
                    using (IScopedServiceProvider serviceProvider = Bootstrapper.CreateAsyncScope())
                    {
                        IJsonImportService service = serviceProvider.GetService<IJsonImportService>();
                        // The file is opened read-only. FileShare.ReadWrite lets the open succeed
                        // while another process holds the file for writing.
                        using (FileStream stream = File.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            importedData = service.Import(stream);
                        }
                    }

                    EventService.Publish<MessageEvent>(MessageEvent.Json("Finished validation. No issues detected."));

                    if (importedData.ValidationResults.Any())
                    {
                        EventService.Publish<MessageEvent>(MessageEvent.Json(
                            GarveNor.FluentValidation.ValidationResult.Format(importedData.ValidationResults.ToList())));
                    }
                    this.IsValidated = true;
                }
                catch (GarveNor.Exceptions.ModelExchangerException mee)
                {
                    // An inner ValidationException is shown by its message alone. Any other cause
                    // goes through mee.GetMessages().
                    var inner = mee.InnerException;
                    if (inner is GarveNor.Exceptions.ValidationException ve)
                    {
                        EventService.Publish<MessageEvent>(MessageEvent.Json($"{ve.Message}"));
                        EventService.Publish<MessageEvent>(MessageEvent.Json("Finished validation with validation errors."));
                    }
                    else
                    {
                        EventService.Publish<MessageEvent>(MessageEvent.Json($"{mee.GetMessages()}"));
                        EventService.Publish<MessageEvent>(MessageEvent.Json("Finished validation. Module threw an error."));
                    }
                    this.IsValidated = false;
                }
            });
             // This runs after the awaited Task.Run. Without ConfigureAwait(false), it resumes on
             // the caller's captured context. Exceptions other than ModelExchangerException escape
             // the task and skip this notification.
             await RaisePropertyChanged(nameof(CanImport));
        }

        /// <summary>
        /// A selected file is all that is needed; the file's contents are not checked until
        /// Validate.
        /// </summary>
        public bool CanValidate => File != null;

        #endregion

        /// <summary>
        /// Choosing a file resets the validated flag and the cached model, so CanImport turns false
        /// and the next Import loads the new file. CanValidate derives from File, so its change is
        /// raised by hand.
        /// </summary>
        protected override void SelectFileCommand_Execute()
        {
            File = SelectFileService.SelectFile(SelectFileServiceFileFilter.Json);
            IsValidated = false;
            importedData = null;
            RaisePropertyChanged(nameof(FileName));
            RaisePropertyChanged(nameof(CanValidate));
            EventService.Publish(new CanImportBeValidatedChangedEvent());
        }
    }
}
