/*
 * Maps the varying curve member model. It sets a type name and an element GUID, depends on the
 * cross-section type, and maps three properties to attribute ids. It derives from the general
 * object configuration rather than the curve member base.
 */
namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.StructuralElements
{
    using System;
    using ModelExchanger.BimPlus.DataAccess.Models.Constants;
    using ModelExchanger.BimPlus.DataAccess.Models.Libraries;
    using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

    public sealed class BimPlusStructuralCurveMemberVaryingConfiguration : BimPlusObjectAbstractConfiguration<BimPlusStructuralCurveMemberVarying>
    {
        public BimPlusStructuralCurveMemberVaryingConfiguration()
        {
            ElementType(new Guid("2f9a8c52-fdc1-4acf-ae96-800272ea3b82"));
            Type("StructuralCurveMemberVarying");
            DependsOn(typeof(BimPlusStructuralCrossSection));

            // CrossSections maps to the singular CrossSectionName id, while Spans and Alignments
            // use plural ids.
            Property(instance => instance.CrossSections)
                .HasContentAttributeId(MapperConstants.CrossSectionName);

            Property(instance => instance.Spans)
                .HasContentAttributeId(MapperConstants.Spans);

            Property(instance => instance.Alignments)
                .HasContentAttributeId(MapperConstants.Alignments);
        }
    }
}
