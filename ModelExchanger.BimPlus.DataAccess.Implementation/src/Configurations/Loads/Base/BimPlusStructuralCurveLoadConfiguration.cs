/*
 * Maps a curve load of any load and direction type onto BimPlus content attributes and relations,
 * so derived load configurations only call this base constructor. The constructor first registers
 * the types the load can point to as dependencies. It then binds each scalar property to one
 * attribute id from MapperConstants. Finally it binds the load case and the referenced members to
 * named relations.
 */
using System;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.Loads.Base;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.Loads.Base;

/// <summary>
/// This class represents the abstract default configuration for bim plus structural curve loads
/// </summary>
/// <typeparam name="TLoad">load type</typeparam>
/// <typeparam name="TDirection">direction type</typeparam>
public abstract class BimPlusStructuralCurveLoadConfiguration<TLoad, TDirection> : BimPlusObjectAbstractConfiguration<TLoad>
    where TLoad : BimPlusStructuralCurveLoadBase<TDirection>
    where TDirection : Enum
{
    /// <summary>
    /// This constructor is called when the static instance of the default configuration for bim plus structural curve loads is created
    /// </summary>
    protected BimPlusStructuralCurveLoadConfiguration()
    {
        // Registers as dependencies the load case type and every member, edge, rib, opening and
        // region type that the name and relation mappings below refer to.
        DependsOn(typeof(BimPlusStructuralLoadCase), typeof(BimPlusStructuralCurveMember), typeof(BimPlusStructuralSurfaceMember),
                  typeof(BimPlusStructuralSurfaceMemberVarying), typeof(BimPlusStructuralCurveEdge), typeof(BimPlusStructuralCurveMemberRib),
                  typeof(BimPlusStructuralSurfaceMemberOpening), typeof(BimPlusStructuralSurfaceMemberRegion));

        // Each line in this block binds one load property to one content attribute id. The
        // bindings do not depend on one another.
        Property(curveAction => curveAction.CoordinateDefinition).HasContentAttributeId(MapperConstants.CoordinateDefinition);
        Property(curveAction => curveAction.CoordinateSystem).HasContentAttributeId(MapperConstants.CoordinateSystem);
        Property(curveAction => curveAction.Distribution).HasContentAttributeId(MapperConstants.Distribution);
        Property(curveAction => curveAction.EndPointAbsolute).HasContentAttributeId(MapperConstants.EndPointAbsolute);
        Property(curveAction => curveAction.EndPointRelative).HasContentAttributeId(MapperConstants.EndPointRelative);
        Property(curveAction => curveAction.StartPointAbsolute).HasContentAttributeId(MapperConstants.StartPointAbsolute);
        Property(curveAction => curveAction.StartPointRelative).HasContentAttributeId(MapperConstants.StartPointRelative);
        Property(curveAction => curveAction.Extent).HasContentAttributeId(MapperConstants.Extent);
        // ForceAction uses the curve-specific CurveForceAction id rather than a generic force id.
        Property(curveAction => curveAction.ForceAction).HasContentAttributeId(MapperConstants.CurveForceAction);
        Property(curveAction => curveAction.Location).HasContentAttributeId(MapperConstants.Location);
        // The load case is mapped twice: here by name as an attribute, and further down as the
        // LoadCase object through a relation.
        Property(curveAction => curveAction.LoadCaseName).HasContentAttributeId(MapperConstants.LoadCase);
        // These nested load case values get their own attribute ids on the load but are marked
        // ShouldDownload(false). The other bindings leave that flag unchanged.
        Property(curveAction => curveAction.LoadCase.Description).HasContentAttributeId(MapperConstants.Description).ShouldDownload(false);
        Property(curveAction => curveAction.LoadCase.ActionType).HasContentAttributeId(MapperConstants.ActionType).ShouldDownload(false);
        Property(curveAction => curveAction.LoadCase.LoadGroupName).HasContentAttributeId(MapperConstants.LoadGroup).ShouldDownload(false);
        Property(curveAction => curveAction.LoadCase.LoadType).HasContentAttributeId(MapperConstants.LoadType).ShouldDownload(false);
        Property(curveAction => curveAction.Origin).HasContentAttributeId(MapperConstants.Origin);
        Property(curveAction => curveAction.Type).HasContentAttributeId(MapperConstants.ActionLoadType);
        Property(curveAction => curveAction.TypeOther).HasContentAttributeId(MapperConstants.OtherActionLoadType);
        // Each kind of referenced element has its own name attribute. Member, rib, 2D member,
        // varying 2D member and internal edge also get a relation below. Region and opening are
        // kept by name only.
        Property(curveAction => curveAction.ReferenceMemberName).HasContentAttributeId(MapperConstants.Member);
        Property(curveAction => curveAction.Edge).HasContentAttributeId(MapperConstants.Edge);
        Property(curveAction => curveAction.Member2DName).HasContentAttributeId(MapperConstants.Member2D);
        Property(curveAction => curveAction.Member2DVaryingName).HasContentAttributeId(MapperConstants.Member2DVarying);
        Property(curveAction => curveAction.InternalEdgeName).HasContentAttributeId(MapperConstants.InternalEdge);
        Property(curveAction => curveAction.ReferenceMemberRibName).HasContentAttributeId(MapperConstants.MemberRib);
        // ParentId is stored as a plain attribute and has no relation mapping here.
        Property(curveAction => curveAction.ParentId).HasContentAttributeId(MapperConstants.ParentId);
        Property(curveAction => curveAction.Member2DRegionName).HasContentAttributeId(MapperConstants.Member2DRegion);
        Property(curveAction => curveAction.Member2DOpeningName).HasContentAttributeId(MapperConstants.Member2DOpening);

        // The load case is the only reference that uses the group-assignment relation. All the
        // member references below share a single relation name.
        Property(curveAction => curveAction.LoadCase).HasRelation("RelAssignsToGroup");
        // ReferenceMember and ReferenceMemberRib both map to RelConnectsStructuralActivity. Only
        // the property they are bound to tells them apart.
        Property(curveAction => curveAction.ReferenceMember).HasRelation("RelConnectsStructuralActivity");
        Property(curveAction => curveAction.ReferenceMemberRib).HasRelation("RelConnectsStructuralActivity");
        Property(curveAction => curveAction.Member2D).HasRelation("RelConnectsStructuralActivity");
        Property(curveAction => curveAction.Member2DVarying).HasRelation("RelConnectsStructuralActivity");
        // InternalEdge gets a relation, but Edge is mapped only as a plain attribute further up.
        Property(curveAction => curveAction.InternalEdge).HasRelation("RelConnectsStructuralActivity");
    }
}
