/*
 * Maps a curve moment load to BimPlus by extending the shared curve load configuration, using
 * MomentDirection as the direction type. It adds the element type id, the type name and the
 * moment-specific attributes.
 */
using System;
using ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.Loads.Base;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.Loads
{
    public sealed class BimPlusStructuralCurveMomentConfiguration : BimPlusStructuralCurveLoadConfiguration<BimPlusStructuralCurveMoment, MomentDirection>
    {
        public BimPlusStructuralCurveMomentConfiguration()
        {
            ElementType(new Guid("a1d379b7-b9e5-4973-8d0b-c3cae24dbf2b"));
            Type("StructuralCurveMoment");

            Property(curveAction => curveAction.Direction).HasContentAttributeId(MapperConstants.MomentDirection);
            // Both values use torque-per-length attribute ids, which fit a moment distributed
            // along a curve.
            Property(curveAction => curveAction.Value1).HasContentAttributeId(MapperConstants.Value1TorquePerLength);
            Property(curveAction => curveAction.Value2).HasContentAttributeId(MapperConstants.Value2TorquePerLength);
        }
    }
}
