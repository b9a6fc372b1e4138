/*
 * Maps a structural proxy element by setting its element-type GUID and type name, depending on the
 * structural material type, and binding material name, layer and colour string to content
 * attributes. Geometry is handled differently: it is typed explicitly as a boundary representation
 * geometry, takes its attribute ID from the non-BimPlus constants, and is the only property here
 * marked with ShouldBeWebViewerSpecific(true).
 */
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Libraries;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;
using System;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.StructuralElements
{
    public sealed class BimPlusStructuralProxyElementConfiguration : BimPlusObjectAbstractConfiguration<BimPlusStructuralProxyElement>
    {
        public BimPlusStructuralProxyElementConfiguration()
        {
            ElementType(new Guid("ee9497f6-c4c7-4d7c-9a2e-c9db15ef10b4"));
            Type("StructuralProxyElement");
            // The material dependency pairs with MaterialName, which is bound to the material
            // specification attribute below.
            DependsOn(typeof(BimPlusStructuralMaterial));

            Property(x => x.MaterialName).HasContentAttributeId(MapperConstants.MaterialSpecification);
            Property(x => x.Layer).HasContentAttributeId(MapperConstants.Layer);
            Property(x => x.ColorString).HasContentAttributeId(MapperConstants.Color);

            // non bimplus attributes
            Property<BimPlusBoundaryRepresentationGeometry>(x => x.Geometry).HasContentAttributeId(NonBimPlusMapperConstants.Geometry).ShouldBeWebViewerSpecific(true);
        }
    }
}
