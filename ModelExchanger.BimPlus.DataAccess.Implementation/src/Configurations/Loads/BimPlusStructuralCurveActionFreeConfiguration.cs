/*
 * Declares how a free-standing curve action maps onto stored content: an element type and type
 * name, then a content attribute id for each scalar property, including the coordinate lists,
 * segments and coordinate system. It names the load case model type as a dependency. It also links
 * the LoadCase property through the RelAssignsToGroup relation, while four nested load case fields
 * are kept out of download.
 */
using System;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.Loads
{
    public sealed class BimPlusStructuralCurveActionFreeConfiguration : BimPlusObjectAbstractConfiguration<BimPlusStructuralCurveActionFree>
    {
        public BimPlusStructuralCurveActionFreeConfiguration()
        {
            ElementType(new Guid("AF2D7EB6-3902-4499-ADAF-9208CA6FBDB4"));
            Type("StructuralCurveActionFree");

            // Marks BimPlusStructuralLoadCase as a prerequisite of this configuration. That is the
            // same type the LoadCase relation at the end of the constructor points at.
            DependsOn(typeof(BimPlusStructuralLoadCase));

            Property(curveActionFree => curveActionFree.Type).HasContentAttributeId(MapperConstants.ActionLoadType);
            Property(curveActionFree => curveActionFree.TypeOther).HasContentAttributeId(MapperConstants.OtherActionLoadType);
            Property(curveActionFree => curveActionFree.Distribution).HasContentAttributeId(MapperConstants.Distribution);
            Property(curveActionFree => curveActionFree.Direction).HasContentAttributeId(MapperConstants.ActionDirection);
            Property(curveActionFree => curveActionFree.Validity).HasContentAttributeId(MapperConstants.Validity);
            Property(curveActionFree => curveActionFree.ValidityFrom).HasContentAttributeId(MapperConstants.ValidityFrom);
            Property(curveActionFree => curveActionFree.ValidityTo).HasContentAttributeId(MapperConstants.ValidityTo);
            Property(curveActionFree => curveActionFree.Value1).HasContentAttributeId(MapperConstants.Value1ForcePerLength);
            Property(curveActionFree => curveActionFree.Value2).HasContentAttributeId(MapperConstants.Value2ForcePerLength);
            Property(curveActionFree => curveActionFree.DirectionVector1).HasContentAttributeId(MapperConstants.DirectionVector1);
            Property(curveActionFree => curveActionFree.DirectionVector2).HasContentAttributeId(MapperConstants.DirectionVector2);
            // LoadCaseName has its own attribute, separate from the LoadCase object that is
            // reached through the relation below.
            Property(curveActionFree => curveActionFree.LoadCaseName).HasContentAttributeId(MapperConstants.LoadCase);
            // These four nested LoadCase fields use ShouldDownload(false), so they are excluded
            // from download while their upload setting is left as the base defines it.
            Property(curveActionFree => curveActionFree.LoadCase.Description).HasContentAttributeId(MapperConstants.Description).ShouldDownload(false);
            Property(curveActionFree => curveActionFree.LoadCase.ActionType).HasContentAttributeId(MapperConstants.ActionType).ShouldDownload(false);
            Property(curveActionFree => curveActionFree.LoadCase.LoadGroupName).HasContentAttributeId(MapperConstants.LoadGroup).ShouldDownload(false);
            Property(curveActionFree => curveActionFree.LoadCase.LoadType).HasContentAttributeId(MapperConstants.LoadType).ShouldDownload(false);
            // X, Y and Z coordinates are three separate properties, each mapped to its own
            // attribute rather than to one combined value.
            Property(curveActionFree => curveActionFree.CoordinatesX).HasContentAttributeId(MapperConstants.CoordinateXm);
            Property(curveActionFree => curveActionFree.CoordinatesY).HasContentAttributeId(MapperConstants.CoordinateYm);
            Property(curveActionFree => curveActionFree.CoordinatesZ).HasContentAttributeId(MapperConstants.CoordinateZm);
            Property(curveActionFree => curveActionFree.Segments).HasContentAttributeId(MapperConstants.Segments);
            Property(curveActionFree => curveActionFree.CoordinateSystem).HasContentAttributeId(MapperConstants.CoordinateSystem);
            Property(curveActionFree => curveActionFree.Location).HasContentAttributeId(MapperConstants.Location);
            // LoadCase is the only property here mapped through a named relation instead of a
            // content attribute id.
            Property(curveActionFree => curveActionFree.LoadCase).HasRelation("RelAssignsToGroup");
        }
    }
}
