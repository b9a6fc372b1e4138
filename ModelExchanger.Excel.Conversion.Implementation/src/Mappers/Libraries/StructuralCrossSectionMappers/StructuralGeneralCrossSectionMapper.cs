/*
 * Converts general cross-sections, whose geometry travels as a Definition rather than as
 * parameters, a shape or codes. Import resolves the section material by name and hands the row's
 * Definition to the Excel definition converter, together with the reference dictionary's lookup
 * method. That lets materials named inside the definition resolve the same way as the section's
 * own material. Export turns the analysis Definition back into row form with the analysis-side
 * converter, so each direction uses its own converter object.
 */
using GarveNor.Mappers;
using ModelExchanger.Shared.Models.Libraries;

using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Converters;

using ModelExchanger.Excel.DataAccess.Models.Libraries;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Libraries.StructuralCrossSectionMappers
{
    /// <summary>
    /// Maps general cross-sections; the section geometry travels as a Definition built by the
    /// definition converters.
    /// </summary>
    public sealed class StructuralGeneralCrossSectionMapper
        : ISubClassObjectMapperForType<StructuralGeneralCrossSection, ExcelStructuralCrossSection>
    {
        /// <summary>
        /// Supplies the section material on import. It also supplies, as a method group, the lookup
        /// that the Excel definition converter uses for material names inside the Definition.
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
        /// Dependencies are stored without null checks.
        /// </summary>
        public StructuralGeneralCrossSectionMapper(IReferenceDictionary referenceDictionary, IAdmDefinitionConverter admDefinitionConverter, IExcelDefinitionConverter excelDefinitionConverter, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.admDefinitionConverter = admDefinitionConverter;
            this.excelDefinitionConverter = excelDefinitionConverter;
            this.enumMapper = enumMapper;
        }

        /// <summary>
        /// The definition's materials are looked up by name, so they must be mapped before the
        /// section.
        /// </summary>
        public StructuralGeneralCrossSection MapToAdm(ExcelStructuralCrossSection excelObject)
        {
            // GetReferenceObject<StructuralMaterial> is passed as a delegate, not called, so the
            // converter decides when to look up each material name it meets. Here the converted
            // Definition is a constructor argument, while the manufactured section assigns it
            // afterwards in its initializer.
            return new StructuralGeneralCrossSection(excelObject.Id, excelObject.Name,
                referenceDictionary.GetReferenceObject<StructuralMaterial>(excelObject.Material),
                excelDefinitionConverter.ConvertToAdm(excelObject.Definition, referenceDictionary.GetReferenceObject<StructuralMaterial>))
            {
                CrossSectionalProperties = new CrossSectionalProperties
                {
                    A = excelObject.CrossSectionalPropertiesA,
                    Iy = excelObject.CrossSectionalPropertiesIy,
                    Iz = excelObject.CrossSectionalPropertiesIz,
                    It = excelObject.CrossSectionalPropertiesIt,
                    Iw = excelObject.CrossSectionalPropertiesIw,
                    Wply = excelObject.CrossSectionalPropertiesWply,
                    Wplz = excelObject.CrossSectionalPropertiesWplz
                }
            };
        }

        /// <summary>
        /// Material.Name and each CrossSectionalProperties field are read directly, so a null
        /// Material or CrossSectionalProperties throws NullReferenceException. ObjectGrouping is
        /// fixed to "StructuralGeneralCrossSection".
        /// </summary>
        public ExcelStructuralCrossSection MapToExcel(StructuralGeneralCrossSection analysisObject)
        {
            // No Parameters, Shape or codes are written for this kind; the Definition holds the
            // geometry instead.
            return new ExcelStructuralCrossSection
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Material = analysisObject.Material.Name,
                Profile = analysisObject.Profile,
                CrossSectionType = enumMapper.EnumToString(analysisObject.CrossSectionType),
                CrossSectionalPropertiesA = analysisObject.CrossSectionalProperties.A,
                CrossSectionalPropertiesIy = analysisObject.CrossSectionalProperties.Iy,
                CrossSectionalPropertiesIz = analysisObject.CrossSectionalProperties.Iz,
                CrossSectionalPropertiesIt = analysisObject.CrossSectionalProperties.It,
                CrossSectionalPropertiesIw = analysisObject.CrossSectionalProperties.Iw,
                CrossSectionalPropertiesWply = analysisObject.CrossSectionalProperties.Wply,
                CrossSectionalPropertiesWplz = analysisObject.CrossSectionalProperties.Wplz,
                Definition = admDefinitionConverter.ConvertToExcel(analysisObject.Definition),
                ObjectGrouping = "StructuralGeneralCrossSection"
            };
        }
    }
}
