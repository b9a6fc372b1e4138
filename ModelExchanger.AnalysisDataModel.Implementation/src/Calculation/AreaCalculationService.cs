/*
 * Computes Area from each object's Edges, either for every IHasArea object in a model or for a
 * single object. CalculateAreas collects the model's IHasArea objects into an array and passes
 * each to CalculateArea with the same CalculationControl. When the object is a
 * StructuralSurfaceMemberOpening, its area is also taken off its Member2D's area. The member's
 * final value therefore depends on call order: a later CalculateArea on that member replaces the
 * reduced area. Failures are published as warnings through the event service instead of being
 * thrown.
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

    public sealed class AreaCalculationService : IAreaCalculationService
    {
        private readonly IEventService eventService;

        public AreaCalculationService(IEventService eventService)
        {
            this.eventService = Guard.IsNotNull(eventService, nameof(eventService));
        }

        public void CalculateAreas(Models.AnalysisModel model, CalculationControl calculationControl = CalculationControl.Undefined)
        {
            Guard.IsNotNull(model, nameof(model));
            var objects = model.OfType<IHasArea>().ToArray();
            foreach (var item in objects)
            {
                CalculateArea(item, calculationControl);
            }
        }

        public void CalculateArea(IHasArea objectWithArea, CalculationControl calculationControl = CalculationControl.Undefined)
        {
            Guard.IsNotNull(objectWithArea, nameof(objectWithArea));
            
            // With SkipInitializedOnly, an object whose Area is already nonzero is left as it is.
            // Zero counts as not yet calculated, so those objects are computed; every other
            // control value always recomputes.
            if (calculationControl == CalculationControl.SkipInitializedOnly && objectWithArea.Area != UnitsNet.Area.Zero)
            {
                return;
            }

            try
            {
                objectWithArea.Area = objectWithArea.Edges.CalculateArea();
                // The opening's freshly computed area is subtracted from its member, so a 20 m²
                // member with a 3 m² opening ends at 17 m². Under SkipInitializedOnly this step is
                // left out.
                if (objectWithArea is StructuralElements.StructuralSurfaceMemberOpening op && calculationControl != CalculationControl.SkipInitializedOnly)
                {
                    op.Member2D.Area -= op.Area;
                }
            }
            catch (Exception ex)
            {
                // On any exception the area becomes zero, and for an opening the member's area is
                // zeroed too, except under SkipInitializedOnly.
                objectWithArea.Area = UnitsNet.Area.Zero;
                if (objectWithArea is StructuralElements.StructuralSurfaceMemberOpening op && calculationControl != CalculationControl.SkipInitializedOnly)
                {
                    op.Member2D.Area = UnitsNet.Area.Zero;
                }
                
                // The warning shows the object's Name when it is an IAnalysisObject and the inner
                // exception's message; either part is empty when null.
                eventService.Publish(LogEvent.Warn($"Area calculation problem in element {(objectWithArea as IAnalysisObject)?.Name}: {ex?.InnerException?.Message}"));
            }
        }
    }
}
