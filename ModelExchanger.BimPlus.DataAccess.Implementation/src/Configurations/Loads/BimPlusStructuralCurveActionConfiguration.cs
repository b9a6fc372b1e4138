/*
 * Declares, in its constructor, how a structural curve action maps onto stored content. It sets an
 * element type Guid and a type name, then a content attribute id for each of its direction, value,
 * direction-vector and eccentricity properties. These calls are inherited from a generic base
 * typed by the action model and the ActionDirection enum.
 */
using System;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.Loads.Base;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.Loads
{
    public sealed class BimPlusStructuralCurveActionConfiguration : BimPlusStructuralCurveLoadConfiguration<BimPlusStructuralCurveAction, ActionDirection>
    {
        public BimPlusStructuralCurveActionConfiguration()
        {
            ElementType(new Guid("9ba2931e-a836-4ebb-bf1f-202046b70a48"));
            Type("StructuralCurveAction");

            Property(curveAction => curveAction.Direction).HasContentAttributeId(MapperConstants.ActionDirection);
            // Value1 and Value2 are separate properties, each tied to its own force-per-length
            // attribute. Swapping the two constants would swap the values stored for them.
            Property(curveAction => curveAction.Value1).HasContentAttributeId(MapperConstants.Value1ForcePerLength);
            Property(curveAction => curveAction.Value2).HasContentAttributeId(MapperConstants.Value2ForcePerLength);
            Property(curveAction => curveAction.DirectionVector1).HasContentAttributeId(MapperConstants.DirectionVector1);
            Property(curveAction => curveAction.DirectionVector2).HasContentAttributeId(MapperConstants.DirectionVector2);
            Property(curveAction => curveAction.EccentricityEy).HasContentAttributeId(MapperConstants.EccentricityEy);
            Property(curveAction => curveAction.EccentricityEz).HasContentAttributeId(MapperConstants.EccentricityEz);
        }
    }
}
