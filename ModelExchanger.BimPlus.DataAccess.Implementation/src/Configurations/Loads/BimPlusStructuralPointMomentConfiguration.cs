/*
 * Configures how a BimPlusStructuralPointMoment maps to BimPlus. The constructor mirrors the point
 * action configuration entry for entry, with a few differences. Direction uses MomentDirection
 * instead of ActionDirection, Value uses ValueMoment instead of Value, and there is no
 * DirectionVector entry. As in the point action configuration, the load-case fields read through
 * LoadCase are marked ShouldDownload(false). The load case, reference node and reference member
 * are attached by relations at the end.
 */
namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.Loads
{
    using System;
    using AnalysisDataModel.Enums;
    using DataAccess.Implementation.Configurations;
    using DataAccess.Models.Constants;
    using DataAccess.Models.Loads;
    using DataAccess.Models.StructuralElements;

    public sealed class BimPlusStructuralPointMomentConfiguration : BimPlusObjectAbstractConfiguration<BimPlusStructuralPointMoment>
    {
        public BimPlusStructuralPointMomentConfiguration()
        {
            // The Guid and the type name "StructuralPointMoment" set this kind apart from the
            // point action. The two configurations otherwise share most of their attribute ids.
            ElementType(new Guid("61eae60e-adce-46e6-8a6f-50ce65cae65b"));
            Type("StructuralPointMoment");

            // DependsOn names the same three types as the point action configuration, because this
            // configuration has the same three relation-based properties.
            DependsOn(typeof(BimPlusStructuralLoadCase), typeof(BimPlusStructuralPointConnection), typeof(BimPlusStructuralCurveMember));

            Property(pointMoment => pointMoment.ReferenceMemberName)
                .HasContentAttributeId(MapperConstants.ReferenceMember);

            Property(pointMoment => pointMoment.Origin)
                .HasContentAttributeId(MapperConstants.Origin);

            Property(pointMoment => pointMoment.Extent)
                .HasContentAttributeId(MapperConstants.Extent);

            Property(pointMoment => pointMoment.CoordinateDefinition)
                .HasContentAttributeId(MapperConstants.CoordinateDefinition);

            Property(pointMoment => pointMoment.RelativePositionX)
                .HasContentAttributeId(MapperConstants.PositionX);

            Property(pointMoment => pointMoment.RelativeDeltaX)
                .HasContentAttributeId(MapperConstants.DeltaX);

            // As in the point action configuration, the absolute values use the ids ending in "m"
            // and the relative ones use PositionX and DeltaX.
            Property(pointMoment => pointMoment.AbsolutePositionX)
                .HasContentAttributeId(MapperConstants.PositionXm);

            Property(pointMoment => pointMoment.Repeat)
                .HasContentAttributeId(MapperConstants.Repeat);

            Property(pointMoment => pointMoment.AbsoluteDeltaX)
                .HasContentAttributeId(MapperConstants.DeltaXm);

            Property(pointMoment => pointMoment.ReferenceNodeName)
                .HasContentAttributeId(MapperConstants.ReferenceNode);

            Property(pointMoment => pointMoment.Type)
                .HasContentAttributeId(MapperConstants.ActionLoadType);

            Property(pointMoment => pointMoment.TypeOther)
                .HasContentAttributeId(MapperConstants.OtherActionLoadType);

            Property(pointMoment => pointMoment.CoordinateSystem)
                .HasContentAttributeId(MapperConstants.CoordinateSystem);

            // Here Direction uses MomentDirection, not the ActionDirection id used by the point
            // action and the free point action.
            Property(pointMoment => pointMoment.Direction)
                .HasContentAttributeId(MapperConstants.MomentDirection);

            Property(pointMoment => pointMoment.ForceAction)
                .HasContentAttributeId(MapperConstants.PointForceAction);

            Property(pointMoment => pointMoment.LoadCaseName)
                .HasContentAttributeId(MapperConstants.LoadCase);

            Property(pointMoment => pointMoment.LoadCase.Description)
                .HasContentAttributeId(MapperConstants.Description)
                .ShouldDownload(false);

            Property(pointMoment => pointMoment.LoadCase.ActionType)
                .HasContentAttributeId(MapperConstants.ActionType)
                .ShouldDownload(false);

            Property(pointMoment => pointMoment.LoadCase.LoadGroupName)
                .HasContentAttributeId(MapperConstants.LoadGroup)
                .ShouldDownload(false);

            Property(pointMoment => pointMoment.LoadCase.LoadType)
                .HasContentAttributeId(MapperConstants.LoadType)
                .ShouldDownload(false);

            // Value uses ValueMoment rather than the Value id that the other two point-load
            // configurations use.
            Property(pointMoment => pointMoment.Value)
                .HasContentAttributeId(MapperConstants.ValueMoment);

            // These relations are the same as in the point action configuration. LoadCase uses
            // "RelAssignsToGroup", and both references use "RelConnectsStructuralActivity".
            Property(pointMoment => pointMoment.LoadCase)
                .HasRelation("RelAssignsToGroup");

            // The node and the member share one relation name and are told apart only by the
            // property each is bound to.
            Property(pointMoment => pointMoment.ReferenceNode)
                .HasRelation("RelConnectsStructuralActivity");

            Property(pointMoment => pointMoment.ReferenceMember)
                .HasRelation("RelConnectsStructuralActivity");
        }
    }
}
