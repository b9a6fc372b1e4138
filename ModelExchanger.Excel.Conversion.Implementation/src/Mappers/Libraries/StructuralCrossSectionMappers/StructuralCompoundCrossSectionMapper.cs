/*
 * Converts compound cross-sections between the Excel row and the analysis model. Import resolves
 * the material by name, reads the Shape text through the enum mapper into a ProfileLibraryId, and
 * passes the row's parameters and profile unchanged. Export writes Shape back as text with the
 * same enum mapper, converts the parameters through the parameters mapper, and writes the section
 * type as text. Shape leaves through EnumToString and comes back through StringToEnum, so both
 * directions rely on one enum mapper.
 */
using GarveNor.CodeContracts;
using GarveNor.Mappers;

using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Libraries.StructuralCrossSectionMappers.Parameters;

using ModelExchanger.Excel.DataAccess.Models.Libraries;

using System.Linq;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Libraries.StructuralCrossSectionMappers
{
    /// <summary>
    /// Maps compound cross-sections; unlike combination sections they carry a Shape and no form or
    /// description codes.
    /// </summary>
    public sealed class StructuralCompoundCrossSectionMapper
        : ISubClassObjectMapperForType<StructuralCompoundCrossSection, ExcelStructuralCrossSection>
    {
        /// <summary>
        /// Used only in MapToAdm, to resolve the Material name; export writes Material.Name.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        /// <summary>
        /// Used only by MapToExcel; import keeps the row's Parameters as they are.
        /// </summary>
        private readonly IStructuralCrossSectionParametersMapper parametersMapper;
        /// <summary>
        /// Used in both directions: Shape text to a nullable ProfileLibraryId on import, and Shape
        /// and CrossSectionType back to text on export.
        /// </summary>
        private readonly IEnumMapper enumMapper;

        /// <summary>
        /// Stores the dependencies without null checks; a null one fails only when it is used.
        /// </summary>
        public StructuralCompoundCrossSectionMapper(IReferenceDictionary referenceDictionary, IStructuralCrossSectionParametersMapper parametersMapper, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.parametersMapper = parametersMapper;
            this.enumMapper = enumMapper;
        }

        /// <summary>
        /// StringToEnum is asked for a nullable ProfileLibraryId, so Guard can see null for a
        /// missing Shape and throw before .Value unwraps it. In this constructor Parameters comes
        /// before Profile, while the combination section constructor takes Profile first.
        /// </summary>
        public StructuralCompoundCrossSection MapToAdm(ExcelStructuralCrossSection excelObject)
        {
            // Shape is mandatory on import: Guard throws on a null cell before its value is read.
            // The material name must already be known to the reference dictionary.
            return new StructuralCompoundCrossSection(excelObject.Id, excelObject.Name, referenceDictionary.GetReferenceObject<StructuralMaterial>(excelObject.Material), Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ProfileLibraryId?>(excelObject.Shape), nameof(excelObject.Shape)).Value, excelObject.Parameters, excelObject.Profile)
            {
                // Keep this property list in step with MapToExcel so values survive export
                // followed by import.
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

        public ExcelStructuralCrossSection MapToExcel(StructuralCompoundCrossSection analysisObject)
        {
            // FormCode, DescriptionId and Definition stay unset for this kind, and ObjectGrouping
            // is fixed to "StructuralCompoundCrossSection". A null Material or
            // CrossSectionalProperties throws NullReferenceException when its members are read.
            return new ExcelStructuralCrossSection
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Material = analysisObject.Material.Name,
                Shape = enumMapper.EnumToString(analysisObject.Shape),
                Parameters = parametersMapper.MapParameters(analysisObject.Parameters).ToArray(),
                Profile = analysisObject.Profile,
                CrossSectionType = enumMapper.EnumToString(analysisObject.CrossSectionType),
                CrossSectionalPropertiesA = analysisObject.CrossSectionalProperties.A,
                CrossSectionalPropertiesIy = analysisObject.CrossSectionalProperties.Iy,
                CrossSectionalPropertiesIz = analysisObject.CrossSectionalProperties.Iz,
                CrossSectionalPropertiesIt = analysisObject.CrossSectionalProperties.It,
                CrossSectionalPropertiesIw = analysisObject.CrossSectionalProperties.Iw,
                CrossSectionalPropertiesWply = analysisObject.CrossSectionalProperties.Wply,
                CrossSectionalPropertiesWplz = analysisObject.CrossSectionalProperties.Wplz,
                ObjectGrouping = "StructuralCompoundCrossSection"
            };
        }
    }
}
