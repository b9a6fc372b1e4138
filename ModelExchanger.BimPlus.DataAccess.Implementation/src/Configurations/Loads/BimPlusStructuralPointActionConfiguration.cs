/*
 * Configures how a BimPlusStructuralPointAction maps to BimPlus. The constructor sets an
 * element-type Guid and a type name, and names three model types this one depends on. It then
 * pairs each scalar property with a content attribute id from MapperConstants. The last three
 * entries are different: they use HasRelation, so the load case, reference node and reference
 * member are attached through named relations instead.
 */
namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.Loads
{
    using System;
    using AnalysisDataModel.Enums;
    using DataAccess.Implementation.Configurations;
    using DataAccess.Models.Constants;
    using DataAccess.Models.Loads;
    using DataAccess.Models.StructuralElements;

    public sealed class BimPlusStructuralPointActionConfiguration : BimPlusObjectAbstractConfiguration<BimPlusStructuralPointAction>
    {
        public BimPlusStructuralPointActionConfiguration()
        {
            // The Guid and the Type string together identify this object kind. The sibling
            // configurations in this folder each use a different Guid and Type string.
            ElementType(new Guid("1544b6ea-88f1-4d3b-948f-04bf0bcadd95"));
            Type("StructuralPointAction");

            // DependsOn names the load-case, point-connection and curve-member model types. The
            // relation-based entries at the end (LoadCase, ReferenceNode, ReferenceMember) are the
            // properties that refer to other objects.
            DependsOn(typeof(BimPlusStructuralLoadCase), typeof(BimPlusStructuralPointConnection), typeof(BimPlusStructuralCurveMember));

            // ReferenceMemberName, ReferenceNodeName and LoadCaseName are stored as plain
            // attributes. The objects they name are also reached through relations further down.
            Property(pointAction => pointAction.ReferenceMemberName)
                .HasContentAttributeId(MapperConstants.ReferenceMember);

            Property(pointAction => pointAction.Origin)
                .HasContentAttributeId(MapperConstants.Origin);

            Property(pointAction => pointAction.Extent)
                .HasContentAttributeId(MapperConstants.Extent);

            Property(pointAction => pointAction.CoordinateDefinition)
                .HasContentAttributeId(MapperConstants.CoordinateDefinition);

            Property(pointAction => pointAction.RelativePositionX)
                .HasContentAttributeId(MapperConstants.PositionX);

            Property(pointAction => pointAction.RelativeDeltaX)
                .HasContentAttributeId(MapperConstants.DeltaX);

            // The absolute position and delta use the ids ending in "m" (PositionXm, DeltaXm). The
            // relative ones above use PositionX and DeltaX, so the two pairs stay separate
            // attributes.
            Property(pointAction => pointAction.AbsolutePositionX)
                .HasContentAttributeId(MapperConstants.PositionXm);

            Property(pointAction => pointAction.Repeat)
                .HasContentAttributeId(MapperConstants.Repeat);

            Property(pointAction => pointAction.AbsoluteDeltaX)
                .HasContentAttributeId(MapperConstants.DeltaXm);

            Property(pointAction => pointAction.ReferenceNodeName)
                .HasContentAttributeId(MapperConstants.ReferenceNode);

            Property(pointAction => pointAction.Type)
                .HasContentAttributeId(MapperConstants.ActionLoadType);

            Property(pointAction => pointAction.TypeOther)
                .HasContentAttributeId(MapperConstants.OtherActionLoadType);

            Property(pointAction => pointAction.CoordinateSystem)
                .HasContentAttributeId(MapperConstants.CoordinateSystem);

            Property(pointAction => pointAction.Direction)
                .HasContentAttributeId(MapperConstants.ActionDirection);

            Property(pointAction => pointAction.ForceAction)
                .HasContentAttributeId(MapperConstants.PointForceAction);

            Property(pointAction => pointAction.LoadCaseName)
                .HasContentAttributeId(MapperConstants.LoadCase);

            // These four entries reach through the LoadCase navigation property rather than a
            // property of the action itself. Each one is marked ShouldDownload(false), unlike
            // every entry above it.
            Property(pointAction => pointAction.LoadCase.Description)
                .HasContentAttributeId(MapperConstants.Description)
                .ShouldDownload(false);

            Property(pointAction => pointAction.LoadCase.ActionType)
                .HasContentAttributeId(MapperConstants.ActionType)
                .ShouldDownload(false);

            Property(pointAction => pointAction.LoadCase.LoadGroupName)
                .HasContentAttributeId(MapperConstants.LoadGroup)
                .ShouldDownload(false);

            Property(pointAction => pointAction.LoadCase.LoadType)
                .HasContentAttributeId(MapperConstants.LoadType)
                .ShouldDownload(false);

            Property(pointAction => pointAction.Value)
                .HasContentAttributeId(MapperConstants.Value);

            Property(pointAction => pointAction.DirectionVector)
                .HasContentAttributeId(MapperConstants.DirectionVector);

            // LoadCase is linked by the "RelAssignsToGroup" relation. The same relation name is
            // used in the free point action and point moment configurations.
            Property(pointAction => pointAction.LoadCase)
                .HasRelation("RelAssignsToGroup");

            // ReferenceNode and ReferenceMember share the relation name
            // "RelConnectsStructuralActivity"; what tells them apart is the property each one is
            // bound to.
            Property(pointAction => pointAction.ReferenceNode)
                .HasRelation("RelConnectsStructuralActivity");

            Property(pointAction => pointAction.ReferenceMember)
                .HasRelation("RelConnectsStructuralActivity");
        }
    }
}
