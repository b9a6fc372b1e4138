/*
 * Maps the object that describes how a surface action is distributed onto bimplus content
 * attributes, with its own element type GUID and type name. It lists point connections and curve
 * members as dependencies and declares no relations, so every property here is stored as a plain
 * attribute.
 */
using System;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.Loads
{
    public sealed class BimPlusStructuralSurfaceActionDistributionConfiguration : BimPlusObjectAbstractConfiguration<BimPlusStructuralSurfaceActionDistribution>
    {
        public BimPlusStructuralSurfaceActionDistributionConfiguration()
        {
            this.DependsOn(typeof(BimPlusStructuralPointConnection), typeof(BimPlusStructuralCurveMember));
            ElementType(new Guid("57ab4f85-8827-4882-af51-7d740fc31848"));
            Type("StructuralSurfaceActionDistribution");
            Property(x => x.Type).HasContentAttributeId(MapperConstants.SurfaceActionDistributionType);
            // Nodes go to the curve-node attribute, and the edge data goes in as a string under
            // the shared Edges attribute id.
            Property(x => x.Nodes).HasContentAttributeId(MapperConstants.CurveNodes);
            Property(x => x.EdgesString).HasContentAttributeId(MapperConstants.Edges);
            Property(x => x.Layer).HasContentAttributeId(MapperConstants.Layer);
            // These five attributes together describe the local coordinate system adjustment: the
            // LCS type, the X, Y and Z values and a rotation.
            Property(x => x.LCSAdjustmentLCS).HasContentAttributeId(MapperConstants.LCSType2DMember);
            Property(x => x.LCSAdjustmentX).HasContentAttributeId(MapperConstants.X);
            Property(x => x.LCSAdjustmentY).HasContentAttributeId(MapperConstants.Y);
            Property(x => x.LCSAdjustmentZ).HasContentAttributeId(MapperConstants.Z);
            Property(x => x.LCSAdjustmentRotation).HasContentAttributeId(MapperConstants.LCSRotation);
            Property(x => x.DistributionTo).HasContentAttributeId(MapperConstants.SurfaceActionDistributionTo);
            Property(x => x.LoadAppliedTo).HasContentAttributeId(MapperConstants.LoadAppliedTo);
        }
    }
}
