/*
 * Builds the mapping for BimPlusStructuralSurfaceConnection on top of
 * BimPlusObjectAbstractConfiguration. The constructor sets an element type GUID and a type string,
 * then names three surface member model types in DependsOn. It then maps the plain properties to
 * content attribute ids from MapperConstants. Last, it links the three member object properties
 * through one relation name. All setup runs in the constructor, so every new instance carries the
 * full mapping.
 */
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using System;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.StructuralElements
{
    public sealed class BimPlusStructuralSurfaceConnectionConfiguration
            : BimPlusObjectAbstractConfiguration<BimPlusStructuralSurfaceConnection>
    {
        public BimPlusStructuralSurfaceConnectionConfiguration()
        {
            ElementType(new Guid("55adc2e7-5fb2-4acf-8e93-b6be4fdc5803"));
            Type("StructuralSurfaceConnection");

            // These are the three model types that Member2D, Member2DVarying and Member2DRegion
            // point at below. The member and region types are configured in this document's other
            // files.
            DependsOn(typeof(BimPlusStructuralSurfaceMember), typeof(BimPlusStructuralSurfaceMemberVarying), typeof(BimPlusStructuralSurfaceMemberRegion));

            // Each member is carried twice: as a name string mapped to an attribute id here, and
            // as an object mapped to a relation further down.
            Property(support => support.Member2DName)
               .HasContentAttributeId(MapperConstants.Member2D);
            Property(support => support.Member2DVaryingName)
               .HasContentAttributeId(MapperConstants.Member2DVarying);
            Property(support => support.Member2DRegionName)
               .HasContentAttributeId(MapperConstants.Member2DRegion);
            Property(support => support.SubsoilName)
               .HasContentAttributeId(MapperConstants.SubsoilName);
            // The subsoil coefficients map one to one onto the C1X, C1Y, C1Z, C2X and C2Y ids.
            // There are three C1 values but only two C2 values.
            Property(support => support.SubsoilC1X)
               .HasContentAttributeId(MapperConstants.C1X);
            Property(support => support.SubsoilC1Y)
               .HasContentAttributeId(MapperConstants.C1Y);
            Property(support => support.SubsoilC1Z)
               .HasContentAttributeId(MapperConstants.C1Z);
            Property(support => support.SubsoilC2X)
               .HasContentAttributeId(MapperConstants.C2X);
            Property(support => support.SubsoilC2Y)
               .HasContentAttributeId(MapperConstants.C2Y);
            Property(support => support.SubsoilStiffness)
               .HasContentAttributeId(MapperConstants.Stiffness);
            Property(support => support.SubsoilDescription)
               .HasContentAttributeId(MapperConstants.SubsoilDescription);

            // Every configuration in this document maps ParentId to the same
            // MapperConstants.ParentId id.
            Property(support => support.ParentId)
                .HasContentAttributeId(MapperConstants.ParentId);

            // All three properties share the relation name RelConnectsStructuralActivity, so only
            // the property it is set on tells them apart.
            Property(support => support.Member2D)
                .HasRelation("RelConnectsStructuralActivity");
            Property(support => support.Member2DVarying)
                .HasRelation("RelConnectsStructuralActivity");
            Property(support => support.Member2DRegion)
                .HasRelation("RelConnectsStructuralActivity");
        }
    }
}
