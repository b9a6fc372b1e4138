/*
 * Computes Length from each object's Curves, either for all IHasLength objects of a model or for a
 * single object. CalculateLengths copies the model's IHasLength objects into an array and hands
 * each to CalculateLength with the same CalculationControl. Errors are published as warnings
 * instead of propagating.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Calculation
{
    using System;
    using System.Linq;
    using ModelExchanger.AnalysisDataModel.Interfaces;
    using ModelExchanger.AnalysisDataModel.Extensions;
    using GarveNor.CodeContracts;
    using GarveNor.Events;
    using Contracts;

    public sealed class LengthCalculationService : ILengthCalculationService
    {
        private readonly IEventService eventService;

        public LengthCalculationService(IEventService eventService)
        {
            this.eventService = Guard.IsNotNull(eventService, nameof(eventService));
        }

        public void CalculateLengths(Models.AnalysisModel model, CalculationControl calculationControl = CalculationControl.Undefined)
        {
            Guard.IsNotNull(model, nameof(model));
            var objects = model.OfType<IHasLength>().ToArray();
            foreach (var item in objects)
            {
                CalculateLength(item, calculationControl);
            }
        }

        public void CalculateLength(IHasLength objectWithLength, CalculationControl calculationControl = CalculationControl.Undefined)
        {
            Guard.IsNotNull(objectWithLength, nameof(objectWithLength));
            
            // Under SkipInitializedOnly a nonzero Length is kept and only zero lengths are
            // recomputed. Any other control value always recomputes.
            if (calculationControl == CalculationControl.SkipInitializedOnly && objectWithLength.Length != UnitsNet.Length.Zero)
            {
                return;
            }

            try
            {
                objectWithLength.Length = objectWithLength.Curves.CalculateLength();
            }
            catch (Exception ex)
            {
                // Unlike the area service, a failure leaves the previous Length in place. The
                // warning names the object if it is an IAnalysisObject and shows the inner
                // exception's message.
                eventService.Publish(LogEvent.Warn($"Length calculation problem in element {(objectWithLength as IAnalysisObject)?.Name}: {ex?.InnerException?.Message}"));
            }
        }
    }
}
