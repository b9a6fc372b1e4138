using GarveNor.Extensions;
using GarveNor.Mappers;

using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Converters;

using ModelExchanger.Excel.DataAccess.Models.Libraries;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Libraries.StructuralCrossSectionMappers
{
    /// <summary>
    /// Maps manufactured cross-sections. Only export is shown; it writes the form and description
    /// codes together with a converted Definition.
    /// </summary>
    public sealed class StructuralManufacturedCrossSectionMapper
        : ISubClassObjectMapperForType<StructuralManufacturedCrossSection, ExcelStructuralCrossSection>
    {
        private readonly IReferenceDictionary referenceDictionary;
        private readonly IAdmDefinitionConverter admDefinitionConverter;
        private readonly IExcelDefinitionConverter excelDefinitionConverter;

        public StructuralManufacturedCrossSectionMapper(IReferenceDictionary referenceDictionary, IAdmDefinitionConverter admDefinitionConverter, IExcelDefinitionConverter excelDefinitionConverter)
        {
            this.referenceDictionary = referenceDictionary;
            this.admDefinitionConverter = admDefinitionConverter;
            this.excelDefinitionConverter = excelDefinitionConverter;
        }

        public ExcelStructuralCrossSection MapToExcel(StructuralManufacturedCrossSection analysisObject)
        {
            return new ExcelStructuralCrossSection
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Material = analysisObject.Material.Name,
                Profile = analysisObject.Profile,
                DescriptionId = analysisObject.DescriptionId.ToIntDefaultNull(),
                FormCode = analysisObject.FormCode.ToIntDefaultNull(),
                CrossSectionType = analysisObject.CrossSectionType,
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
