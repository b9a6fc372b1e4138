/*
 * Maps the structural cross-section model to BimPlus content by giving a type name, an
 * element-type GUID, a dependency on the structural material model, and one content attribute ID
 * for each mapped property. All of this is registered in the constructor, so each instance carries
 * the full mapping as soon as it is built.
 */
using System;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Libraries;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes.CrossSectionShape;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.Libraries
{
    public sealed class BimPlusStructuralCrossSectionConfiguration :
        BimPlusObjectAbstractConfiguration<BimPlusStructuralCrossSection>
    {
        public BimPlusStructuralCrossSectionConfiguration()
        {
            // The type name string is passed to the base configuration along with the element-type
            // GUID on the next line.
            Type("StructuralCrossSection");
            // Guid.Parse throws a FormatException on a malformed string, so a bad edit here fails
            // as soon as the configuration is constructed.
            ElementType(Guid.Parse("3A8795F4-C100-439B-8270-336B7CB01E82"));
            // This declares a dependency on the material model type, which fits the MaterialName
            // property mapped below.
            DependsOn(typeof(BimPlusStructuralMaterial));
            // Each Property call uses a lambda to pick a model property and pairs it with a
            // content attribute ID constant from MapperConstants.
            Property(crossSection => crossSection.DescriptionId).HasContentAttributeId(MapperConstants
                .DescriptionOfCrossSection);
            Property(crossSection => crossSection.FormCode).HasContentAttributeId(MapperConstants.FormCode);
            Property(crossSection => crossSection.MaterialName).HasContentAttributeId(MapperConstants
                .MaterialSpecification);
            Property(crossSection => crossSection.CrossSectionType).HasContentAttributeId(MapperConstants.ProfileType);
            Property(crossSection => crossSection.Shape).HasContentAttributeId(MapperConstants.Shape);
            // ParametersMm is mapped on its own, separate from Shape and Profile.
            Property(crossSection => crossSection.ParametersMm).HasContentAttributeId(MapperConstants.ParametersMm);
            Property(crossSection => crossSection.Profile).HasContentAttributeId(MapperConstants.Profile);
            Property(crossSection => crossSection.Definition)
                .HasContentAttributeId(MapperConstants.CrossSectionDefinition);
            Property(crossSection => crossSection.DefinitionDescription).HasContentAttributeId(MapperConstants
                .CrossSectionDefinitionDescription);
            Property(crossSection => crossSection.StructuralName)
                .HasContentAttributeId(MapperConstants.StructuralNameOfCrossSection);
            // The section properties A, Iy, Iz, It, Iw, Wply and Wplz each map to the
            // MapperConstants member with the same short name.
            Property(crossSection => crossSection.CrossSectionalPropertiesA)
                .HasContentAttributeId(MapperConstants.A);
            Property(crossSection => crossSection.CrossSectionalPropertiesIy)
                .HasContentAttributeId(MapperConstants.Iy);
            Property(crossSection => crossSection.CrossSectionalPropertiesIz)
                .HasContentAttributeId(MapperConstants.Iz);
            Property(crossSection => crossSection.CrossSectionalPropertiesIt)
                .HasContentAttributeId(MapperConstants.It);
            Property(crossSection => crossSection.CrossSectionalPropertiesIw)
                .HasContentAttributeId(MapperConstants.Iw);
            Property(crossSection => crossSection.CrossSectionalPropertiesWply).HasContentAttributeId(MapperConstants
                .Wply);
            Property(crossSection => crossSection.CrossSectionalPropertiesWplz).HasContentAttributeId(MapperConstants
                .Wplz);
        }
    }
}
