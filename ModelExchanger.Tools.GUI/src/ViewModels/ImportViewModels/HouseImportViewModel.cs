/*
 * Builds a fixed example model by constructing a House through a scoped IAnalysisModelService
 * rather than reading any input. Validate does the construction, enforces model validity and
 * publishes House message events. Import only returns what Validate produced. No file is involved,
 * so validation is always possible and file selection does nothing.
 */
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Example;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.Tools.GUI.Events;
using ModelExchanger.Tools.GUI.Extensions;
using ModelExchanger.Tools.GUI.Services.Interfaces;
using ModelExchanger.Tools.GUI.ViewModels.Base;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarveNor;
using GarveNor.IOC;

namespace ModelExchanger.Tools.GUI.ViewModels.ImportViewModels
{
    public class HouseImportViewModel : JsonBaseViewModel, IImportViewModel
    {
        #region Fields

        /// <summary>
        /// This is null until Validate runs. If EnforceModelValidity throws, the constructed model
        /// stays here, but CanImport is false because IsValidated is false.
        /// </summary>
        private AnalysisModel model;
        private bool isValidated;

        #endregion

        public HouseImportViewModel(IBootstrapperOrchestrator bootstrapperOrchestrator, ISelectFileService fileService, IEventService eventService) : base(bootstrapperOrchestrator,fileService,eventService)
        {
        }

        #region Methods

        /// <summary>
        /// Nothing is generated here and no messages are published. Without an earlier Validate
        /// this returns a completed task holding null.
        /// </summary>
        public Task<AnalysisModel> Import(CancellationToken token)
        {
            return Task.FromResult(model);
        }

        /// <summary>
        /// The work runs synchronously on the caller's thread, and an already completed task is
        /// returned at the end.
        /// </summary>
        public Task Validate(CancellationToken token)
        {
            EventService.Publish<MessageEvent>(MessageEvent.House("Generating house..."));
            try
            {
                // The scope only has to outlive the construction. The model is used after the
                // scope is disposed.
                using (IScopedServiceProvider serviceProvider = Bootstrapper.CreateAsyncScope())
                {
                    IAnalysisModelService service = serviceProvider.GetService<IAnalysisModelService>();
                    House house = new ();
                    this.model = house.Construct(service);
                }
                // The validity check runs outside the scope, so a ModelExchangerException from it
                // lands in the catch below.
                this.model.EnforceModelValidity();
                // The flag is set before any validation results are published. Listeners see a
                // validated model even when results are reported next.
                this.IsValidated = true;

                if (this.model.ValidationResults.Any())
                {
                    EventService.Publish<MessageEvent>(MessageEvent.House(GarveNor.FluentValidation.ValidationResult.Format(this.model.ValidationResults.ToList())));
                }
                EventService.Publish<MessageEvent>(MessageEvent.House("Finished generating house without issues!"));
            }
           
            catch (GarveNor.Exceptions.ModelExchangerException mee)
            {
                // An inner ValidationException is shown by its message alone. Any other cause goes
                // through mee.GetMessages().
                var inner = mee.InnerException;
                if (inner is GarveNor.Exceptions.ValidationException ve)
                {
                    EventService.Publish<MessageEvent>(MessageEvent.House($"{ve.Message}"));
                    EventService.Publish<MessageEvent>(MessageEvent.House("Finished generating house with validation errors."));
                }
                else
                {
                    EventService.Publish<MessageEvent>(MessageEvent.House($"{mee.GetMessages()}"));
                    EventService.Publish<MessageEvent>(MessageEvent.House("Finished generating house. Module threw an error."));
                }
                this.IsValidated = false;
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// This checks the model itself rather than CanValidate, because CanValidate is always true
        /// here.
        /// </summary>
        public bool CanImport => this.model != null && this.IsValidated;

        public bool CanValidate => true;

        public bool IsValidated
        {
            get => isValidated;
            set
            {
                isValidated = value;
                RaisePropertyChanged();
            }
        }

        #endregion

        /// <summary>
        /// Left empty because the house needs no input file.
        /// </summary>
        protected override void SelectFileCommand_Execute()
        {
        }
    }
}
