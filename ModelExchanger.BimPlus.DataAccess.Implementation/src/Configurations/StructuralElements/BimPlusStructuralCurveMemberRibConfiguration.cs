/*
 * Maps the rib variant of a curve member onto content attributes, on top of the shared curve
 * member base configuration. The constructor sets a GUID and a type name, extends the dependency
 * list with the surface member types, and maps width, connection, position and eccentricity
 * properties to attribute ids. It links the plain and the varying 2D member twice: once by name as
 * a content attribute and once as a relation.
 */
namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.StructuralElements
{
    using System;
    using System.Linq;
    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.BimPlus.DataAccess.Models.Constants;
    using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

    public sealed class BimPlusStructuralCurveMemberRibConfiguration : BimPlusStructuralCurveMemberBaseConfiguration<BimPlusStructuralCurveMemberRib>
    {
        public BimPlusStructuralCurveMemberRibConfiguration()
        {
            ElementType(new Guid("9EADABA8-19B4-424F-97D2-815316B3A974"));
            Type("StructuralCurveMemberRib");
            // DependsOn() is read first and the two surface member types are appended to it.
            // Passing only the new pair would leave out the types it already returns.
            DependsOn(DependsOn().Concat(new[]{ typeof(BimPlusStructuralSurfaceMember), typeof(BimPlusStructuralSurfaceMemberVarying) }).ToArray()); 

            // Each width has its own length attribute, on the left and right sides, once for
            // forces and once for check, so there are eight attributes in all.
            Property(rib => rib.WidthLeftForForcesLength)
                .HasContentAttributeId(MapperConstants.WidthLeftForForcesLength);

            Property(rib => rib.WidthLeftForForces)
                .HasContentAttributeId(MapperConstants.WidthLeftForForces);

            Property(rib => rib.WidthRightForForcesLength)
                .HasContentAttributeId(MapperConstants.WidthRightForForcesLength);

            Property(rib => rib.WidthRightForForces)
                .HasContentAttributeId(MapperConstants.WidthRightForForces);

            Property(rib => rib.WidthLeftForCheckLength)
                .HasContentAttributeId(MapperConstants.WidthLeftForCheckLength);

            Property(rib => rib.WidthLeftForCheck)
                .HasContentAttributeId(MapperConstants.WidthLeftForCheck);

            Property(rib => rib.WidthRightForCheckLength)
                .HasContentAttributeId(MapperConstants.WidthRightForCheckLength);

            Property(rib => rib.WidthRightForCheck)
                .HasContentAttributeId(MapperConstants.WidthRightForCheck);

            Property(rib => rib.TypeOfConnection)
                .HasContentAttributeId(MapperConstants.TypeOfConnection);

            Property(rib => rib.Position)
                .HasContentAttributeId(MapperConstants.RibPosition);

            Property(rib => rib.EffectiveWidth)
                .HasContentAttributeId(MapperConstants.EffectiveWidth);

            Property(rib => rib.Member2DName)
                .HasContentAttributeId(MapperConstants.Member2D);

            Property(rib => rib.Alignment)
                .HasContentAttributeId(MapperConstants.Alignment);

            Property(rib => rib.Member2DVaryingName)
                .HasContentAttributeId(MapperConstants.Member2DVarying);

            // Unlike the curve member configuration, the rib maps EccentricityEz with no
            // ShouldUpload(false).
            Property(rib => rib.EccentricityEz)
                .HasContentAttributeId(MapperConstants.EccentricityEz);

            Property(rib => rib.InternalNodes)
                .HasContentAttributeId(MapperConstants.InternalNodes);

            Property(rib => rib.ParentId)
                .HasContentAttributeId(MapperConstants.ParentId);
            
            // Member2D and Member2DVarying use the same relation name, so that name alone does not
            // tell the two links apart.
            Property(rib => rib.Member2D)
                .HasRelation("RelConnectsStructuralMember");

            Property(rib => rib.Member2DVarying)
                .HasRelation("RelConnectsStructuralMember");
        }
    }
}
