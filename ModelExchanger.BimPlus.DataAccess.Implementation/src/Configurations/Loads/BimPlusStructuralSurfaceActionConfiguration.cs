/*
 * Maps a surface load action onto a bimplus object. It sets a fixed element type GUID and type
 * name and binds each model property to a content attribute id from MapperConstants. It then
 * declares the relations that link the action to its load case and to the 2D member it acts on.
 * All of this runs in the constructor, so an instance carries the full mapping once it is created.
 */
using System;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.Loads
{
    public sealed class BimPlusStructuralSurfaceActionConfiguration : BimPlusObjectAbstractConfiguration<BimPlusStructuralSurfaceAction>
    {
        public BimPlusStructuralSurfaceActionConfiguration()
        {
            // Load groups, load cases, the three kinds of 2D member and the distribution object are listed as
            // dependencies so they are configured before this action, which refers to them.
            this.DependsOn(typeof(BimPlusStructuralLoadGroup), typeof(BimPlusStructuralLoadCase), typeof(BimPlusStructuralSurfaceMember), typeof(BimPlusStructuralSurfaceMemberVarying), typeof(BimPlusStructuralSurfaceMemberRegion), typeof(BimPlusStructuralSurfaceActionDistribution));
            ElementType(new Guid("12f07088-07c5-4330-a3d4-456712601d54"));
            Type("StructuralSurfaceAction");
            Property(surfaceAction => surfaceAction.CoordinateSystem).HasContentAttributeId(MapperConstants.CoordinateSystem);
            Property(surfaceAction => surfaceAction.Direction).HasContentAttributeId(MapperConstants.ActionDirection);
            Property(surfaceAction => surfaceAction.LoadCaseName).HasContentAttributeId(MapperConstants.LoadCase);
            // The load case's description, action type, load group and load type are reached
            // through the LoadCase navigation property and flagged ShouldDownload(false), unlike
            // the action's own attributes, which carry no such flag.
            Property(surfaceAction => surfaceAction.LoadCase.Description).HasContentAttributeId(MapperConstants.Description).ShouldDownload(false);
            Property(surfaceAction => surfaceAction.LoadCase.ActionType).HasContentAttributeId(MapperConstants.ActionType).ShouldDownload(false);
            Property(surfaceAction => surfaceAction.LoadCase.LoadGroupName).HasContentAttributeId(MapperConstants.LoadGroup).ShouldDownload(false);
            Property(surfaceAction => surfaceAction.LoadCase.LoadType).HasContentAttributeId(MapperConstants.LoadType).ShouldDownload(false);
            // Each of the three member kinds gets its own name attribute; the matching object
            // properties are linked further down through relations.
            Property(surfaceAction => surfaceAction.Member2DName).HasContentAttributeId(MapperConstants.Member2D);
            Property(surfaceAction => surfaceAction.Member2DVaryingName).HasContentAttributeId(MapperConstants.Member2DVarying);
            Property(surfaceAction => surfaceAction.Member2DRegionName).HasContentAttributeId(MapperConstants.Member2DRegion);
            Property(surfaceAction => surfaceAction.Location).HasContentAttributeId(MapperConstants.Location);
            Property(surfaceAction => surfaceAction.Type).HasContentAttributeId(MapperConstants.ActionLoadType);
            Property(surfaceAction => surfaceAction.TypeOther).HasContentAttributeId(MapperConstants.OtherActionLoadType);
            Property(surfaceAction => surfaceAction.Value).HasContentAttributeId(MapperConstants.PressureValue);
            Property(surfaceAction => surfaceAction.ParentId).HasContentAttributeId(MapperConstants.ParentId);
            Property(surfaceAction => surfaceAction.ForceAction).HasContentAttributeId(MapperConstants.SurfaceForceAction);
            // The distribution is mapped only by name; no relation to the distribution object is
            // declared here, even though its type is listed as a dependency.
            Property(surfaceAction => surfaceAction.Member2DDistributionName).HasContentAttributeId(MapperConstants.Member2DDistribution);

            //Rel
            Property(surfaceAction => surfaceAction.LoadCase).HasRelation("RelAssignsToGroup");
            // All three member properties use the same relation name, so a plain, varying or
            // region member is linked through the same RelConnectsStructuralActivity relation.
            Property(surfaceAction => surfaceAction.Member2D).HasRelation("RelConnectsStructuralActivity");
            Property(surfaceAction => surfaceAction.Member2DVarying).HasRelation("RelConnectsStructuralActivity");
            Property(surfaceAction => surfaceAction.Member2DRegion).HasRelation("RelConnectsStructuralActivity");
        }
    }
}
