/*
 * Converts manufactured cross-sections, which combine integer form and description codes with a
 * geometry Definition. Import resolves the material by name, casts the codes to their enums, and
 * converts the Definition with the Excel definition converter, giving it the reference
 * dictionary's material lookup. Export casts the codes back to int and converts the Definition
 * with the analysis-side converter. Parameters and Shape are neither read nor written in either
 * direction.
 */
using GarveNor.CodeContracts;
using GarveNor.Extensions;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Shared.Models.Libraries;

using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Converters;

using ModelExchanger.Excel.DataAccess.Models.Libraries;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Libraries.StructuralCrossSectionMappers
{
    /// <summary>
    /// Maps manufactured cross-sections; they carry the form and description codes together with
    /// a converted Definition.
    /// </summary>
    public sealed class StructuralManufacturedCrossSectionMapper
        : ISubClassObjectMapperForType<StructuralManufacturedCrossSection, ExcelStructuralCrossSection>
    {
        /// <summary>
        /// Resolves the section material on import and serves as the material lookup handed to the
        /// Excel definition converter.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        /// <summary>
        /// Used only by MapToExcel.
        /// </summary>
        private readonly IAdmDefinitionConverter admDefinitionConverter;
        /// <summary>
        /// Used only by MapToAdm.
        /// </summary>
        private readonly IExcelDefinitionConverter excelDefinitionConverter;
        /// <summary>
        /// Only turns CrossSectionType into text on export.
        /// </summary>
        private readonly IEnumMapper enumMapper;

        /// <summary>
        /// Dependencies are stored without null checks; a null one fails only when used.
        /// </summary>
        public StructuralManufacturedCrossSectionMapper(IReferenceDictionary referenceDictionary, IAdmDefinitionConverter admDefinitionConverter, IExcelDefinitionConverter excelDefinitionConverter, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.admDefinitionConverter = admDefinitionConverter;
            this.excelDefinitionConverter = excelDefinitionConverter;
            this.enumMapper = enumMapper;
        }

        /// <summary>
        /// FormCode is required; an empty DescriptionId reads as not specified. The definition is
        /// optional.
        /// </summary>
        public StructuralManufacturedCrossSection MapToAdm(ExcelStructuralCrossSection excelObject)
        {
            // A null DescriptionId becomes (DescriptionId)0 through the ?? operator, so an empty
            // cell yields 0 and MapToExcel later writes 0 rather than an empty cell. Neither cast
            // checks the int against the enum's defined members.
            return new StructuralManufacturedCrossSection(excelObject.Id, excelObject.Name,
                referenceDictionary.GetReferenceObject<StructuralMaterial>(excelObject.Material),
                excelObject.Profile,
                (FormCode)Guard.IsNotNull(excelObject.FormCode, nameof(excelObject.FormCode)).Value,
                (DescriptionId)(excelObject.DescriptionId ?? 0))
            {
                // The initializer runs after the constructor, so the section material is resolved
                // before the Definition is converted. GetReferenceObject is passed as a delegate
                // so that the converter can resolve material names found inside the Definition.
                CrossSectionalProperties = new CrossSectionalProperties
                {
                    A = excelObject.CrossSectionalPropertiesA,
                    Iy = excelObject.CrossSectionalPropertiesIy,
                    Iz = excelObject.CrossSectionalPropertiesIz,
                    It = excelObject.CrossSectionalPropertiesIt,
                    Iw = excelObject.CrossSectionalPropertiesIw,
                    Wply = excelObject.CrossSectionalPropertiesWply,
                    Wplz = excelObject.CrossSectionalPropertiesWplz
                },
                Definition = excelDefinitionConverter.ConvertToAdm(excelObject.Definition, referenceDictionary.GetReferenceObject<StructuralMaterial>)
            };
        }

        public ExcelStructuralCrossSection MapToExcel(StructuralManufacturedCrossSection analysisObject)
        {
            // DescriptionId and FormCode are written as their underlying int values, and
            // ObjectGrouping is fixed to "StructuralManufacturedCrossSection". A null Material or
            // CrossSectionalProperties throws NullReferenceException when its members are read.
            return new ExcelStructuralCrossSection
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Material = analysisObject.Material.Name,
                Profile = analysisObject.Profile,
                DescriptionId = (int)analysisObject.DescriptionId,
                FormCode = (int)analysisObject.FormCode,
                CrossSectionType = enumMapper.EnumToString(analysisObject.CrossSectionType),
                CrossSectionalPropertiesA = analysisObject.CrossSectionalProperties.A,
                CrossSectionalPropertiesIy = analysisObject.CrossSectionalProperties.Iy,
                CrossSectionalPropertiesIz = analysisObject.CrossSectionalProperties.Iz,
                CrossSectionalPropertiesIt = analysisObject.CrossSectionalProperties.It,
                CrossSectionalPropertiesIw = analysisObject.CrossSectionalProperties.Iw,
                CrossSectionalPropertiesWply = analysisObject.CrossSectionalProperties.Wply,
                CrossSectionalPropertiesWplz = analysisObject.CrossSectionalProperties.Wplz,
                Definition = admDefinitionConverter.ConvertToExcel(analysisObject.Definition),
                ObjectGrouping = "StructuralManufacturedCrossSection"
            };
        }
    }
}
