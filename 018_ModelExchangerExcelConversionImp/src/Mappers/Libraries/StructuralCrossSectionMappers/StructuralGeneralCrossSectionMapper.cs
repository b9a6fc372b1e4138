using GarveNor.Mappers;

using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Converters;

using ModelExchanger.Excel.DataAccess.Models.Libraries;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Libraries.StructuralCrossSectionMappers
{
    /// <summary>
    /// Maps general cross-sections. Only export is shown; the section geometry travels as a
    /// Definition built by the definition converter.
    /// </summary>
    public sealed class StructuralGeneralCrossSectionMapper
        : ISubClassObjectMapperForType<StructuralGeneralCrossSection, ExcelStructuralCrossSection>
    {
        private readonly IReferenceDictionary referenceDictionary;
        private readonly IAdmDefinitionConverter admDefinitionConverter;
        private readonly IExcelDefinitionConverter excelDefinitionConverter;

        public StructuralGeneralCrossSectionMapper(IReferenceDictionary referenceDictionary, IAdmDefinitionConverter admDefinitionConverter, IExcelDefinitionConverter excelDefinitionConverter)
        {
            this.referenceDictionary = referenceDictionary;
            this.admDefinitionConverter = admDefinitionConverter;
            this.excelDefinitionConverter = excelDefinitionConverter;
        }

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
                CrossSectionType = analysisObject.CrossSectionType,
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
