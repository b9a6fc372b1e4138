/*
 * Builds the mapping for BimPlusStructuralSurfaceMemberOpening. The constructor sets an element
 * type GUID and type string, depends on the plain and varying surface member types, maps names,
 * nodes, shapes, area and ParentId to attribute ids, and links every edge node through
 * RelConnectsStructuralMember.
 */
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using System;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.StructuralElements
{
    public sealed class BimPlusStructuralSurfaceMemberOpeningConfiguration
                : BimPlusObjectAbstractConfiguration<BimPlusStructuralSurfaceMemberOpening>
    {
        public BimPlusStructuralSurfaceMemberOpeningConfiguration()
        {
            ElementType(new Guid("DBBC251A-0A52-4689-82BE-CF9FE86EF0CA"));
            Type("StructuralSurfaceMemberOpening");

            // The two dependencies match the two member name properties below. Unlike the
            // connection and region configurations, the opening has no member relation, so it
            // refers to its members only by name.
            DependsOn(typeof(BimPlusStructuralSurfaceMember), typeof(BimPlusStructuralSurfaceMemberVarying));

            Property(opening => opening.Member2DName)
               .HasContentAttributeId(MapperConstants.Member2D);
            Property(opening => opening.Member2DVaryingName)
               .HasContentAttributeId(MapperConstants.Member2DVarying);
            Property(opening => opening.Nodes)
                .HasContentAttributeId(MapperConstants.CurveNodes);
            Property(opening => opening.Shapes)
                .HasContentAttributeId(MapperConstants.Edges);
            Property(opening => opening.Area)
                .HasContentAttributeId(MapperConstants.Area);
            Property(opening => opening.ParentId)
            .HasContentAttributeId(MapperConstants.ParentId);

            // This uses the same nested edge-to-node relation as the surface member configuration.
            Collection(opening => opening.Edges)
                .Collection(edges => edges.Nodes)
                .HasRelationForAllCollectionItems("RelConnectsStructuralMember");
        }
    }
}
