/*
 * Configures how a BimPlusStructuralPointActionFree maps to BimPlus. It has the same shape as the
 * point action configuration, but with no reference node or member. The load is placed by X, Y and
 * Z coordinates, and it carries validity attributes. The only other model type it depends on is
 * the load case, which is attached by the "RelAssignsToGroup" relation at the end.
 */
namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.Loads
{
    using System;
    using AnalysisDataModel.Enums;
    using DataAccess.Implementation.Configurations;
    using DataAccess.Models.Constants;
    using DataAccess.Models.Loads;

    public sealed class BimPlusStructuralPointActionFreeConfiguration : BimPlusObjectAbstractConfiguration<BimPlusStructuralPointActionFree>
    {
        public BimPlusStructuralPointActionFreeConfiguration()
        {
            // This Guid and the type name "StructuralPointActionFree" differ from those of the
            // point action and point moment configurations.
            ElementType(new Guid("13e307cb-9c40-4b0b-b860-5d03d675c11f"));
            Type("StructuralPointActionFree");

            // Only the load-case type is listed, which matches the single relation-based property
            // (LoadCase) in this configuration.
            DependsOn(typeof(BimPlusStructuralLoadCase));

            Property(pointActionFree => pointActionFree.Type)
                .HasContentAttributeId(MapperConstants.ActionLoadType);

            Property(pointActionFree => pointActionFree.TypeOther)
                .HasContentAttributeId(MapperConstants.OtherActionLoadType);

            Property(pointActionFree => pointActionFree.Direction)
                .HasContentAttributeId(MapperConstants.ActionDirection);

            // Validity, ValidityFrom and ValidityTo appear only in this free variant; the point
            // action and point moment configurations do not map them.
            Property(pointActionFree => pointActionFree.Validity)
                .HasContentAttributeId(MapperConstants.Validity);

            Property(pointActionFree => pointActionFree.ValidityFrom)
                .HasContentAttributeId(MapperConstants.ValidityFrom);

            Property(pointActionFree => pointActionFree.ValidityTo)
                .HasContentAttributeId(MapperConstants.ValidityTo);

            Property(pointActionFree => pointActionFree.Value)
                .HasContentAttributeId(MapperConstants.Value);

            Property(pointActionFree => pointActionFree.LoadCaseName)
                .HasContentAttributeId(MapperConstants.LoadCase);

            // As in the point action configuration, these load-case fields are read through the
            // LoadCase navigation property and marked ShouldDownload(false).
            Property(pointActionFree => pointActionFree.LoadCase.Description)
                .HasContentAttributeId(MapperConstants.Description)
                .ShouldDownload(false);

            Property(pointActionFree => pointActionFree.LoadCase.ActionType)
                .HasContentAttributeId(MapperConstants.ActionType)
                .ShouldDownload(false);

            Property(pointActionFree => pointActionFree.LoadCase.LoadGroupName)
                .HasContentAttributeId(MapperConstants.LoadGroup)
                .ShouldDownload(false);

            Property(pointActionFree => pointActionFree.LoadCase.LoadType)
                .HasContentAttributeId(MapperConstants.LoadType)
                .ShouldDownload(false);

            // X, Y and Z take the place of the node, member and position attributes used by the
            // attached point action.
            Property(pointActionFree => pointActionFree.X)
                .HasContentAttributeId(MapperConstants.CoordinateXm);

            Property(pointActionFree => pointActionFree.Y)
                .HasContentAttributeId(MapperConstants.CoordinateYm);

            Property(pointActionFree => pointActionFree.Z)
                .HasContentAttributeId(MapperConstants.CoordinateZm);

            Property(pointActionFree => pointActionFree.CoordinateSystem)
                .HasContentAttributeId(MapperConstants.CoordinateSystem);

            Property(pointActionFree => pointActionFree.DirectionVector)
                .HasContentAttributeId(MapperConstants.DirectionVector);

            // This is the only relation here, so LoadCaseName above is the sole plain-attribute
            // link to the load case.
            Property(pointActionFree => pointActionFree.LoadCase)
                .HasRelation("RelAssignsToGroup");
        }
    }
}
