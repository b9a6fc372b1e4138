/*
 * Free surface load that varies between two point loads along a chosen distribution. The
 * constructor passes the distribution and both values to the shared base, and the interface reads
 * Distribution straight from that base.
 */
using ModelExchanger.Shared.Models.Loads;
using ModelExchanger.Shared.Models.Enums;
using JetBrains.Annotations;

namespace ModelExchanger.AnalysisDataModel.Subtypes.Load
{
    public sealed class StructuralSurfaceActionFreeLoadOneDirection : StructuralSurfaceActionFreeLoadSharedOneDirection<Coordinate>, IStructuralSurfaceActionFreeLoad
    {
        [UsedImplicitly]
        private StructuralSurfaceActionFreeLoadOneDirection()
        {
        }

        public StructuralSurfaceActionFreeLoadOneDirection(SurfaceDistribution distribution, LoadInPoint valueFirst, LoadInPoint valueSecond)
            : base(distribution, valueFirst, valueSecond)
        {
        }
        SurfaceDistribution IStructuralSurfaceActionFreeLoad.Distribution => base.Distribution;
    }
}
