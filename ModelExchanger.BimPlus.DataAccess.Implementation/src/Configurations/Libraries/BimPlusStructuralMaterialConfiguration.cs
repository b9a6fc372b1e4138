/*
 * Maps the structural material model to BimPlus content with a type name, an element-type GUID and
 * one content attribute ID per property. These cover elastic constants, quality, thermal
 * expansion, type and subtype, unit mass, design properties and a structural name.
 */
using System;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Libraries;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.Libraries
{
    public sealed class BimPlusStructuralMaterialConfiguration :
        BimPlusObjectAbstractConfiguration<BimPlusStructuralMaterial>
    {
        public BimPlusStructuralMaterialConfiguration()
        {
            // This configuration declares no dependency, unlike the cross-section configuration,
            // which depends on this material model.
            Type("StructuralMaterial");
            // Guid.Parse throws on a malformed string, so an error here surfaces when the
            // constructor runs.
            ElementType(Guid.Parse("BE2323CC-2D70-49EC-AC89-734D5F9A4650"));
            Property(material => material.EModulus).HasContentAttributeId(MapperConstants.EModulus);
            Property(material => material.GModulus).HasContentAttributeId(MapperConstants.GModulus);
            Property(material => material.PoissonCoefficient).HasContentAttributeId(MapperConstants
                .PoissonCoefficient);
            Property(material => material.Quality).HasContentAttributeId(MapperConstants.MaterialQuality);
            Property(material => material.ThermalExpansion).HasContentAttributeId(MapperConstants.ThermalExpansion);
            // Type and Subtype are separate model properties mapped to MaterialType and
            // MaterialSubtype.
            Property(material => material.Type).HasContentAttributeId(MapperConstants.MaterialType);
            Property(material => material.Subtype).HasContentAttributeId(MapperConstants.MaterialSubtype);
            Property(material => material.UnitMass).HasContentAttributeId(MapperConstants.UnitMass);
            Property(material => material.DesignProperties).HasContentAttributeId(MapperConstants.DesignProperties);
            Property(material => material.StructuralName).HasContentAttributeId(MapperConstants
                .StructuralNameOfMaterial);
        }
    }
}
