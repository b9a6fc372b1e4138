/*
 * Free surface load defined by three point loads, passed in order to the shared base. No
 * distribution is taken here, so the interface's Distribution is whatever the base sets.
 */
using ModelExchanger.Shared.Models.Loads;
using ModelExchanger.Shared.Models.Enums;
using JetBrains.Annotations;

namespace ModelExchanger.AnalysisDataModel.Subtypes.Load
{
    public sealed class StructuralSurfaceActionFreeLoadTwoDirections : StructuralSurfaceActionFreeLoadSharedTwoDirections<Coordinate>, IStructuralSurfaceActionFreeLoad
    {
        [UsedImplicitly]
        private StructuralSurfaceActionFreeLoadTwoDirections()
        {
        }

        public StructuralSurfaceActionFreeLoadTwoDirections(LoadInPoint valueFirst, LoadInPoint valueSecond, LoadInPoint valueThird)
            : base(valueFirst, valueSecond, valueThird)
        {
        }

        SurfaceDistribution IStructuralSurfaceActionFreeLoad.Distribution => base.Distribution;
    }
}
