/*
 * Builds the mapping for BimPlusStructuralSurfaceMemberRegion. The constructor sets an element
 * type GUID and type string and lists four dependencies. It maps names, edges, nodes, material,
 * thickness, alignment, eccentricity, area and ParentId to attribute ids. It then links the member
 * objects and every edge node through RelConnectsStructuralMember.
 */
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using System;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.StructuralElements
{
    public sealed class BimPlusStructuralSurfaceMemberRegionConfiguration
            : BimPlusObjectAbstractConfiguration<BimPlusStructuralSurfaceMemberRegion>
    {
        public BimPlusStructuralSurfaceMemberRegionConfiguration()
        {
            ElementType(new Guid("5135250C-EA85-40C0-9E3A-A1DBD2C100AE"));
            Type("StructuralSurfaceMemberRegion");

            // The list joins the surface member dependencies (material, point connection) with the
            // member types the region refers to. This mirrors the connection configuration, which
            // in turn depends on the region type.
            DependsOn(typeof(Models.Libraries.BimPlusStructuralMaterial), typeof(BimPlusStructuralPointConnection), typeof(BimPlusStructuralSurfaceMember), typeof(BimPlusStructuralSurfaceMemberVarying));

            Property(region => region.Member2DName)
               .HasContentAttributeId(MapperConstants.Member2D);
            Property(region => region.Member2DVaryingName)
               .HasContentAttributeId(MapperConstants.Member2DVarying);
            // Here the Edges id goes to EdgesString, where the member and opening configurations
            // give it to Shapes.
            Property(region => region.EdgesString)
                .HasContentAttributeId(MapperConstants.Edges);
            Property(region => region.Nodes)
                .HasContentAttributeId(MapperConstants.CurveNodes);
            // Material is mapped directly to the MaterialSpecification id. The member
            // configuration gives that same id to MaterialName.
            Property(region => region.Material)
                .HasContentAttributeId(MapperConstants.MaterialSpecification);
            Property(region => region.Thickness)
                .HasContentAttributeId(MapperConstants.Thickness);
            Property(region => region.Alignment)
                .HasContentAttributeId(MapperConstants.Member2DAlignment);
            // Unlike in the surface member configuration, EccentricityEz here has no
            // ShouldUpload(false) flag.
            Property(region => region.EccentricityEz)
                .HasContentAttributeId(MapperConstants.EccentricityEz);
            Property(region => region.Area)
                .HasContentAttributeId(MapperConstants.Area);
            Property(region => region.ParentId)
                .HasContentAttributeId(MapperConstants.ParentId);

            // The region links its members through RelConnectsStructuralMember, while the
            // connection configuration uses RelConnectsStructuralActivity for the same kinds of
            // member.
            Property(region => region.Member2D)
                .HasRelation("RelConnectsStructuralMember");
            Property(region => region.Member2DVarying)
                .HasRelation("RelConnectsStructuralMember");
            Collection(region => region.Edges)
                .Collection(edges => edges.Nodes)
                .HasRelationForAllCollectionItems("RelConnectsStructuralMember");
        }
    }
}
