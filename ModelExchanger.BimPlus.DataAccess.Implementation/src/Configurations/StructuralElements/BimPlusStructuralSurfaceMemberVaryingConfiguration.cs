/*
 * Maps the varying-thickness surface member model to BimPlus attributes and relations. The
 * constructor sets the type name and element type GUID and declares the material and point
 * connection types this one depends on. It then binds geometry, thickness, type, material, LCS,
 * color and area properties to content attribute ids. A few bindings are limited to one direction
 * with ShouldUpload(false) or ShouldDownload(false). A final collection rule links the nodes of
 * every edge through a named relation.
 */
using System;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.StructuralElements
{
    public class BimPlusStructuralSurfaceMemberVaryingConfiguration : BimPlusObjectAbstractConfiguration<BimPlusStructuralSurfaceMemberVarying>
    {
        public BimPlusStructuralSurfaceMemberVaryingConfiguration()
        {
            this.Type("StructuralSurfaceMemberVarying");

            this.ElementType(new Guid("e80fe342-6421-4ae3-998a-ea7abcd70a65"));
            // Declares material and point connection types as prerequisites. Material is reached
            // further down through Material.StructuralName.
            this.DependsOn(typeof(Models.Libraries.BimPlusStructuralMaterial),
                    typeof(BimPlusStructuralPointConnection));
           
            // EccentricityEz is flagged not to upload. On upload, the analysis and structural
            // eccentricity bindings below are left to carry Z eccentricity.
            this.Property(surface => surface.EccentricityEz)
                .HasContentAttributeId(Models.Constants.MapperConstants.EccentricityEz)
                .ShouldUpload(false);
            this.Property(surface => surface.AnalysisEccentricityZ)
                .HasContentAttributeId(Models.Constants.MapperConstants.AnalysisEccentricityZ);
            this.Property(surface => surface.StructuralEccentricityZ)
                .HasContentAttributeId(Models.Constants.MapperConstants.StructuralEccentricityZ);
            
            //Polyline
            this.Property(surface => surface.Shapes)
                .HasContentAttributeId(Models.Constants.MapperConstants.Edges);

            this.Property(surface => surface.Layer)
                .HasContentAttributeId(Models.Constants.MapperConstants.Layer);

            // Nodes use the curve node id, separate from the Edges id used for Shapes just above.
            this.Property(surface => surface.Nodes)
                .HasContentAttributeId(Models.Constants.MapperConstants.CurveNodes);

            //Member2D
            this.Property(surface => surface.Shape)
                .HasContentAttributeId(Models.Constants.MapperConstants.Member2DShape);
            this.Property(surface => surface.Alignment)
                .HasContentAttributeId(Models.Constants.MapperConstants.Member2DAlignment);

            // Thickness1 to Thickness3 and Point1Name to Point3Name are numbered in parallel.
            // Adding a fourth thickness would need matching point and attribute entries.
            this.Property(surface => surface.Thickness1)
                .HasContentAttributeId(Models.Constants.MapperConstants.Thickness1);
            this.Property(surface => surface.Thickness2)
                .HasContentAttributeId(Models.Constants.MapperConstants.Thickness2);
            this.Property(surface => surface.Thickness3)
                .HasContentAttributeId(Models.Constants.MapperConstants.Thickness3);

            this.Property(surface => surface.Point1Name)
                .HasContentAttributeId(Models.Constants.MapperConstants.Point1);
            this.Property(surface => surface.Point2Name)
                .HasContentAttributeId(Models.Constants.MapperConstants.Point2);
            this.Property(surface => surface.Point3Name)
                .HasContentAttributeId(Models.Constants.MapperConstants.Point3);

            // Uses the varying distribution id, not a general distribution id.
            this.Property(surface => surface.Distribution)
                .HasContentAttributeId(Models.Constants.MapperConstants.DistributionVarying);

            this.Property(surface => surface.Behaviour)
                .HasContentAttributeId(Models.Constants.MapperConstants.Member2DBehaviour);

            // Only Type is uploaded. TypeOld and TypeOtherOld map to the member-2D and
            // other-member-2D type ids but carry ShouldUpload(false), so they are read and never
            // sent.
            this.Property(surface => surface.Type)
                .HasContentAttributeId(Models.Constants.MapperConstants.Type);
            this.Property(surface => surface.TypeOld)
                .HasContentAttributeId(Models.Constants.MapperConstants.Member2DType)
                .ShouldUpload(false);
            this.Property(surface => surface.TypeOtherOld)
                .HasContentAttributeId(Models.Constants.MapperConstants.OtherMember2DType)
                .ShouldUpload(false);

            //Material
            this.Property(surface => surface.MaterialName)
                .HasContentAttributeId(Models.Constants.MapperConstants.MaterialSpecification);

            // Uses the same LCSRotation, X, Y and Z ids as the curve reaction mapping, but with
            // the 2D-member LCS type id.
            this.Property(surface => surface.LCSAdjustmentRotation)
                .HasContentAttributeId(Models.Constants.MapperConstants.LCSRotation);
            this.Property(surface => surface.LCSAdjustmentLCS)
                .HasContentAttributeId(Models.Constants.MapperConstants.LCSType2DMember);
            this.Property(surface => surface.LCSAdjustmentX)
                .HasContentAttributeId(Models.Constants.MapperConstants.X);
            this.Property(surface => surface.LCSAdjustmentY)
                .HasContentAttributeId(Models.Constants.MapperConstants.Y);
            this.Property(surface => surface.LCSAdjustmentZ)
                .HasContentAttributeId(Models.Constants.MapperConstants.Z);

            this.Property(surface => surface.ColorString)
                .HasContentAttributeId(Models.Constants.MapperConstants.Color);

            this.Property(surface => surface.Area)
                .HasContentAttributeId(Models.Constants.MapperConstants.Area);

            //special
            this.Property(surface => surface.ParentId)
                .HasContentAttributeId(Models.Constants.MapperConstants.ParentId);

            // A nested path through Material is flagged ShouldDownload(false), so the material's
            // structural name is written out but not read back into the model.
            this.Property(surface => surface.Material.StructuralName)
                .HasContentAttributeId(Models.Constants.MapperConstants.StructuralNameOfMaterial)
                .ShouldDownload(false);

            // Walks Edges and then each edge's Nodes, applying the RelConnectsStructuralMember
            // relation to every node in every edge.
            this.Collection(surface => surface.Edges)
                .Collection(edges => edges.Nodes)
                .HasRelationForAllCollectionItems("RelConnectsStructuralMember");
        }
    }
}
