/*
 * Builds the mapping for BimPlusStructuralSurfaceMember. The constructor sets the type string and
 * element type GUID, names the structural material and point connection as dependencies, and maps
 * geometry, layer, shape, thickness, type, material, local coordinate system and colour properties
 * to MapperConstants ids. Some mappings carry direction flags: EccentricityEz, TypeOld and
 * TypeOtherOld are set ShouldUpload(false), and the nested Material.StructuralName is set
 * ShouldDownload(false). It ends by giving every node of every edge one relation name.
 */
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using System;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.StructuralElements
{
    public sealed class BimPlusStructuralSurfaceMemberConfiguration
            : BimPlusObjectAbstractConfiguration<BimPlusStructuralSurfaceMember>
    {
        public BimPlusStructuralSurfaceMemberConfiguration()
        {
            Type("StructuralSurfaceMember");
            ElementType(new Guid("B54AE15B-F4C9-4E69-B8A3-7279F805C3C5"));

            // The material type matches the nested Material.StructuralName mapping near the end.
            // The material is referenced by its full namespace-qualified name because only the
            // StructuralElements models are imported.
            DependsOn(typeof(Models.Libraries.BimPlusStructuralMaterial),
                      typeof(BimPlusStructuralPointConnection));

            // Only EccentricityEz is flagged ShouldUpload(false); the analysis and structural Z
            // eccentricities that follow carry no flag.
            Property(surface => surface.EccentricityEz)
                .HasContentAttributeId(MapperConstants.EccentricityEz)
                .ShouldUpload(false);
            Property(surface => surface.AnalysisEccentricityZ)
                .HasContentAttributeId(MapperConstants.AnalysisEccentricityZ);
            Property(surface => surface.StructuralEccentricityZ)
                .HasContentAttributeId(MapperConstants.StructuralEccentricityZ);
            // The Shapes property takes the Edges attribute id. The Edges collection is mapped on
            // its own at the end through a relation, not through this id.
            Property(surface => surface.Shapes)
                .HasContentAttributeId(MapperConstants.Edges);
            Property(surface => surface.Layer).
                HasContentAttributeId(MapperConstants.Layer);
            Property(surface => surface.Nodes)
                .HasContentAttributeId(MapperConstants.CurveNodes);
            Property(surface => surface.Shape)
                .HasContentAttributeId(MapperConstants.Member2DShape);
            Property(surface => surface.Alignment)
                .HasContentAttributeId(MapperConstants.Member2DAlignment);
            // Thickness1 uses the plain Thickness id, the same id the region configuration uses
            // for its Thickness property.
            Property(surface => surface.Thickness1)
                .HasContentAttributeId(MapperConstants.Thickness);
            Property(surface => surface.Behaviour)
                .HasContentAttributeId(MapperConstants.Member2DBehaviour);
            // The current Type maps to MapperConstants.Type. The two older type properties that
            // follow use the Member2DType and OtherMember2DType ids and are both flagged
            // ShouldUpload(false).
            Property(surface => surface.Type)
                .HasContentAttributeId(MapperConstants.Type);
            Property(surface => surface.TypeOld)
                .HasContentAttributeId(MapperConstants.Member2DType)
                .ShouldUpload(false);
            Property(surface => surface.TypeOtherOld)
                .HasContentAttributeId(MapperConstants.OtherMember2DType)
                .ShouldUpload(false);
            Property(surface => surface.MaterialName)
                .HasContentAttributeId(MapperConstants.MaterialSpecification);
            Property(surface => surface.LCSAdjustmentRotation)
                .HasContentAttributeId(MapperConstants.LCSRotation);
            Property(surface => surface.LCSAdjustmentLCS)
                .HasContentAttributeId(MapperConstants.LCSType2DMember);
            // The local coordinate system offsets use the generic X, Y and Z ids rather than ids
            // specific to a 2D member.
            Property(surface => surface.LCSAdjustmentX)
                .HasContentAttributeId(MapperConstants.X);
            Property(surface => surface.LCSAdjustmentY)
                .HasContentAttributeId(MapperConstants.Y);
            Property(surface => surface.LCSAdjustmentZ)
                .HasContentAttributeId(MapperConstants.Z);
            Property(surface => surface.ColorString)
                .HasContentAttributeId(MapperConstants.Color);
            Property(surface => surface.InternalNodes)
                 .HasContentAttributeId(MapperConstants.InternalNodes);
            Property(surface => surface.Area)
                .HasContentAttributeId(MapperConstants.Area);
            Property(surface => surface.ParentId)
                .HasContentAttributeId(MapperConstants.ParentId);
            // The expression reaches into the nested Material object. It is flagged
            // ShouldDownload(false), the reverse of the upload-only flags above.
            Property(surface => surface.Material.StructuralName)
                .HasContentAttributeId(MapperConstants.StructuralNameOfMaterial)
                .ShouldDownload(false);

            // The chained Collection calls walk Edges and then each edge's Nodes. They apply
            // RelConnectsStructuralMember to every node rather than to one property.
            Collection(surface => surface.Edges)
                .Collection(edges => edges.Nodes)
                .HasRelationForAllCollectionItems("RelConnectsStructuralMember");
        }
    }
}
