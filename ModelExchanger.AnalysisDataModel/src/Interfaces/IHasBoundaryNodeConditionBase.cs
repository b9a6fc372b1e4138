/*
 * Lets an implementer expose its boundary node condition through a single read-only Type property.
 */
using GarveNor;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    public interface IHasBoundaryNodeConditionBase
    {
        BoundaryNodeCondition Type { get; }
    }
}
