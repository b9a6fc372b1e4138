/*
 * Downloads an analysis model through the BimPlus connection settings held by the base view model
 * and reports each step as BimPlus message events. Validate fetches the model through a scoped
 * IBimPlusImportService, caches it and records success in IsValidated. Import hands back that
 * cached model and calls Validate first only when nothing is cached or the last attempt failed.
 * CanImport needs a chosen project, division and revision plus a successful validation.
 */
using log4net;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.BimPlus.Conversion.Contracts;
using ModelExchanger.Tools.GUI.Events;
using ModelExchanger.Tools.GUI.Extensions;
using ModelExchanger.Tools.GUI.Services.Interfaces;
using ModelExchanger.Tools.GUI.ViewModels.Base;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarveNor.IOC;
using ModelExchanger.Tools.GUI.Converters;

namespace ModelExchanger.Tools.GUI.ViewModels.ImportViewModels
{
    public class BimPlusImportViewModel : BimPlusBaseViewModel, IImportViewModel
    {
        #region Fields

        /// <summary>
        /// Assigned only when Validate succeeds. A failed attempt leaves the earlier value in
        /// place, so the field stays null until the first success.
        /// </summary>
        private AnalysisModel importedModel;
        private bool isValidated;

        #endregion

        public BimPlusImportViewModel(IBootstrapperOrchestrator bootstrapperOrchestrator, IApplicationSettings settings, IEventService eventService, ILog logger) : base(bootstrapperOrchestrator, settings, eventService, logger)
        {
        }

        #region Properties

        public bool IsValidated { get => this.isValidated; 
            set
            {
                this.isValidated = value;
                this.RaisePropertyChanged();
            } 
        }

        #endregion

        #region Methods

        public async Task<AnalysisModel> Import(CancellationToken token)
        {
            EventService.Publish<MessageEvent>(MessageEvent.BimPlus("Starting import..."));

            // Either condition forces a fresh download, so Import also works when Validate was
            // never called. If that download fails, the field is returned as it already stood.
            if (importedModel == null || this.IsValidated == false)
            {
                await Validate(token);
            }

            EventService.Publish<MessageEvent>(MessageEvent.BimPlus("Finished import."));
            return importedModel;
        }

        public bool CanImport => CanValidate && this.IsValidated;

        public async Task Validate(CancellationToken token)
        {
            try
            {
                var service = Scope.GetService<IBimPlusImportService>();
                // ConfigureAwait(false) means the rest of this method may run on a thread-pool
                // thread rather than the caller's context. That includes the event publishes and
                // the property change notifications.
                this.importedModel = await service.ImportAsync(this.ConnectionInfo,token).ConfigureAwait(false);

                EventService.Publish(MessageEvent.BimPlus("Finished validation. No issues detected"));

                if (this.importedModel.ValidationResults.Any())
                {
                    EventService.Publish(MessageEvent.BimPlus(
                        GarveNor.FluentValidation.ValidationResult.Format(this.importedModel.ValidationResults.ToList())));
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
                    EventService.Publish(MessageEvent.BimPlus($"{ve.Message}"));
                    EventService.Publish(MessageEvent.BimPlus("Finished validation with validation errors."));
                }
                else
                {
                    EventService.Publish(MessageEvent.BimPlus($"{mee.GetMessages()}"));
                    EventService.Publish(MessageEvent.BimPlus("Finished validation. Module threw an error."));
                }
                this.IsValidated = false;
            }
            // Raised on both the success and failure paths because CanImport reads IsValidated.
            // Exceptions of any other type escape before this line and leave IsValidated
            // unchanged.
            await RaisePropertyChanged(nameof(CanImport));
        }

        /// <summary>
        /// All three selections from the base view model must be made before a download is
        /// attempted.
        /// </summary>
        public bool CanValidate => SelectedProject  != null && SelectedDivision != null && SelectedRevision != null;

        #endregion

        public bool DownloadProjectInformation
        {
            get
            {
                // This is the inverse of SkipProjectInformation. Setting true stores false, so
                // project information is downloaded.
                return !this.ConnectionInfo.SkipProjectInformation;
            }
            set
            {
                this.ConnectionInfo.SkipProjectInformation = !value;
                this.RaisePropertyChanged();
            }
        }
    }
}
