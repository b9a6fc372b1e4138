/*
 * Converts combination cross-sections between the Excel row model and the analysis model. Import
 * builds the section from the row's id, name, material name, profile, integer form and description
 * codes and raw parameters. Export writes the same fields back, converting the parameters through
 * the parameters mapper and the section type through the enum mapper. The material is held by
 * reference on the analysis side and by name on the row, and import resolves that name through the
 * reference dictionary.
 */
using GarveNor.CodeContracts;
using GarveNor.Extensions;
using GarveNor.Mappers;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Libraries.StructuralCrossSectionMappers.Parameters;

using ModelExchanger.Excel.DataAccess.Models.Libraries;

using System.Linq;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Libraries.StructuralCrossSectionMappers
{
    /// <summary>
    /// Maps combination cross-sections in both directions; the dispatcher routes here when the
    /// cross-section type is Combination.
    /// </summary>
    public sealed class StructuralCombinationCrossSectionMapper : ISubClassObjectMapperForType<StructuralCombinationCrossSection, ExcelStructuralCrossSection>
    {
        /// <summary>
        /// Used only in MapToAdm, to turn the row's Material name into the StructuralMaterial
        /// instance; export writes Material.Name instead.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        /// <summary>
        /// Used only by MapToExcel. MapToAdm passes the row's Parameters straight to the
        /// constructor without converting them.
        /// </summary>
        private readonly IStructuralCrossSectionParametersMapper parametersMapper;
        /// <summary>
        /// Only turns CrossSectionType into text on export. MapToAdm never reads the row's
        /// CrossSectionType cell.
        /// </summary>
        private readonly IEnumMapper enumMapper;

        /// <summary>
        /// Dependencies are stored without null checks, so a missing one only fails when a method
        /// that uses it runs.
        /// </summary>
        public StructuralCombinationCrossSectionMapper(IReferenceDictionary referenceDictionary, IStructuralCrossSectionParametersMapper parametersMapper, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.parametersMapper = parametersMapper;
            this.enumMapper = enumMapper;
        }

        /// <summary>
        /// Casting the int to FormCode or DescriptionId does not check it against the enum's
        /// defined members, so any number is carried as is. For example, a cell holding 7 becomes
        /// (FormCode)7, and MapToExcel writes 7 back.
        /// </summary>
        public StructuralCombinationCrossSection MapToAdm(ExcelStructuralCrossSection excelObject)
        {
            // FormCode and DescriptionId are required here: Guard rejects a null cell before the
            // cast, so a row without them fails rather than getting a default code.
            return new StructuralCombinationCrossSection(excelObject.Id,
                excelObject.Name,
                referenceDictionary.GetReferenceObject<StructuralMaterial>(excelObject.Material),
                excelObject.Profile,
                (FormCode)Guard.IsNotNull(excelObject.FormCode, nameof(excelObject.FormCode)).Value,
                (DescriptionId)Guard.IsNotNull(excelObject.DescriptionId, nameof(excelObject.DescriptionId)).Value,
                excelObject.Parameters)
            {
                // Section properties are copied one by one; a property added to either model has
                // to be added here and in MapToExcel, or it is lost on the round trip.
                CrossSectionalProperties = new ModelExchanger.Shared.Models.Libraries.CrossSectionalProperties
                {
                    A = excelObject.CrossSectionalPropertiesA,
                    Iy = excelObject.CrossSectionalPropertiesIy,
                    Iz = excelObject.CrossSectionalPropertiesIz,
                    It = excelObject.CrossSectionalPropertiesIt,
                    Iw = excelObject.CrossSectionalPropertiesIw,
                    Wply = excelObject.CrossSectionalPropertiesWply,
                    Wplz = excelObject.CrossSectionalPropertiesWplz,
                }
            };
        }

        public ExcelStructuralCrossSection MapToExcel(StructuralCombinationCrossSection analysisObject)
        {
            // Shape and Definition are left unset for this kind, and ObjectGrouping gets the fixed
            // text "StructuralCombinationCrossSection". Material.Name and each
            // CrossSectionalProperties field are read directly, so a null Material or
            // CrossSectionalProperties throws NullReferenceException.
            return new ExcelStructuralCrossSection
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Material = analysisObject.Material.Name,
                Parameters = parametersMapper.MapParameters(analysisObject.Parameters).ToArray(),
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
                ObjectGrouping = "StructuralCombinationCrossSection"
            };
        }
    }
}
