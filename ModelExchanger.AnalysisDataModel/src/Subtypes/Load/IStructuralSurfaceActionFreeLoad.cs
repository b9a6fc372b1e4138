/*
 * Exposes how a free surface action's load is distributed, as a read-only value.
 */
using ModelExchanger.Shared.Models.Enums;

namespace ModelExchanger.AnalysisDataModel.Subtypes.Load
{
    public interface IStructuralSurfaceActionFreeLoad
    {
        SurfaceDistribution Distribution { get; }
    }
}
