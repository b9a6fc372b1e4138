using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.FluentValidation;
using GarveNor.IOC;
using log4net;
using ModelExchanger.AdvanceDesign.Conversion.Contracts;
using ModelExchanger.AdvanceDesign.Integration.Bootstrapper;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.Tools.GUI.Events;
using ModelExchanger.Tools.GUI.Extensions;
using ModelExchanger.Tools.GUI.Services.Implementation;
using ModelExchanger.Tools.GUI.Services.Interfaces;
using ModelExchanger.Tools.GUI.ViewModels.Base;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ModelExchanger.Tools.GUI.ViewModels.ImportViewModels
{
    /// <summary>
    /// ViewModel for importing files from Advance Design.
    /// </summary>
    /// <seealso cref="MvvmCross.ViewModels.MvxViewModel" />
    /// <seealso cref="IImportViewModel" />
    public sealed class AdvanceDesignImportViewModel : AdvanceDesignBaseViewModel, IImportViewModel
    {
        #region Fields

        /// <summary>
        /// Null until a read succeeds; cleared whenever a new file is chosen so an import never
        /// returns a model from a previous file.
        /// </summary>
        private ImportResult? importedData;
        /// <summary>
        /// Set only by Validate; reset on file selection so CanImport turns false until the new
        /// file is checked.
        /// </summary>
        private bool isValidated;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AdvanceDesignImportViewModel"/> class.
        /// </summary>
        /// <param name="selectFileService">The select file service.</param>
        /// <param name="bootstrapperOrchestrator">The bootstrapper orchestrator.</param>
        /// <param name="eventService">The event service.</param>
        /// <param name="logger">The logger.</param>
        public AdvanceDesignImportViewModel(ISelectFileService selectFileService,
                                            IBootstrapperOrchestrator bootstrapperOrchestrator,
                                            IEventService eventService,
                                            ILog logger)
                : base(selectFileService, bootstrapperOrchestrator, eventService, logger)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this instance is validated.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is validated; otherwise, <c>false</c>.
        /// </value>
        public bool IsValidated
        {
            get => this.isValidated;
            set
            {
                this.isValidated = value;
                this.RaisePropertyChanged(nameof(this.IsValidated));
            }
        }

        #endregion Properties

        #region Methods

        /// <inheritdoc />
        protected override void SelectFileCommand_Execute()
        {
            // If the dialog is cancelled File may become null, which makes CanValidate false.
            this.File = this.SelectFileService.SelectFile(SelectFileServiceFileFilter.AdvanceDesign);
            this.IsValidated = false;
            // Drops the result read from the previous file so Import is forced to re-read.
            this.importedData = default;
            this.RaisePropertyChanged(nameof(this.FileName));
            this.RaisePropertyChanged(nameof(this.CanValidate));
            // Tells the host screen that the validate availability changed, since it does not
            // observe this view model's properties directly.
            this.EventService.Publish(new CanImportBeValidatedChangedEvent());
        }

        /// <inheritdoc />
        public async Task<AnalysisModel> Import(CancellationToken token)
        {
            this.EventService.Publish(MessageEvent.AdvanceDesign("Starting import..."));
            // Validates on demand when nothing was read yet or the last validation failed, so
            // Import can be called without a prior Validate.
            if (this.importedData == null || !this.IsValidated)
            {
                await this.Validate(token);
            }

            this.EventService.Publish(MessageEvent.AdvanceDesign("Finished import."));
            // If that validation failed, importedData is null and so is the result; callers
            // should check CanImport first.
            return this.importedData?.AnalysisModel;
        }

        /// <inheritdoc />
        public async Task Validate(CancellationToken token)
        {
            this.EventService.Publish(MessageEvent.AdvanceDesign("Starting validation..."));
            try
            {
                // A fresh scope per read so the reader and its dependencies are disposed after
                // each validation.
                using (var scope = this.Bootstrapper.CreateThreadedScope())
                {
                    IAdvanceDesignReader reader = scope.GetService<IAdvanceDesignReader>();

                    // FileShare.ReadWrite lets the file be read while another program still has it
                    // open for writing.
                    using (var stream = this.File!.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        this.importedData = reader.Read(stream, AnalysisModelImportValidity.AllowInvalidModel);

                    // Validation results are reported as messages but do not fail validation; only
                    // a thrown exception does.
                    if (this.importedData.ValidationResults.Any())
                        this.EventService.Publish(MessageEvent.AdvanceDesign(ValidationResult.Format(this.importedData.ValidationResults)));
                }

                // Published even when results were reported above, so the wording follows the
                // success path, not the result count.
                this.EventService.Publish(MessageEvent.AdvanceDesign("Finished validation. No issues detected"));
                this.IsValidated = true;
            }
            catch (ModelExchangerException mee)
            {
                // A ValidationException inside the module error is shown by its own message; any
                // other cause shows the whole message chain.
                switch (mee.InnerException)
                {
                    case ValidationException v:
                        this.EventService.Publish(MessageEvent.AdvanceDesign(v.Message));
                        this.EventService.Publish(MessageEvent.AdvanceDesign("Finished validation with validation errors."));
                        break;

                    default:
                        this.EventService.Publish(MessageEvent.AdvanceDesign(mee.GetMessages()));
                        this.EventService.Publish(MessageEvent.AdvanceDesign("Finished validation. Module threw an error."));
                        break;
                }
                // Only ModelExchangerException is caught; other exceptions propagate and leave
                // IsValidated unchanged.
                this.importedData = default;
                this.IsValidated = false;
            }

            // CanImport depends on IsValidated, which changes on both paths, so the view is
            // notified after either outcome.
            await this.RaisePropertyChanged(nameof(this.CanImport));
        }

        #endregion Methods

        /// <summary>
        /// Gets a value indicating whether this instance can import.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance can import; otherwise, <c>false</c>.
        /// </value>
        public bool CanImport => this.CanValidate && this.IsValidated;

        /// <summary>
        /// Gets a value indicating whether this instance can validate.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance can validate; otherwise, <c>false</c>.
        /// </value>
        public bool CanValidate => this.File != null;
    }
}
