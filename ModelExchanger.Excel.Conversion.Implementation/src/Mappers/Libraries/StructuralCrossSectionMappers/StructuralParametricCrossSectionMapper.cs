/*
 * Maps parametric cross-sections between the ADM object and a spreadsheet row, in both directions.
 * Import looks up the material from the row's material text through the reference dictionary,
 * reads the shape through the enum mapper and copies the seven section properties. Export writes
 * the material name, shape and cross-section type as text. It passes the parameters through the
 * parameters mapper and sets the grouping to the ADM class name.
 */
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Libraries.StructuralCrossSectionMappers.Parameters;
using ModelExchanger.Shared.Models.Libraries;
using ModelExchanger.Excel.DataAccess.Models.Libraries;
using UnitsNet;
using GarveNor.CodeContracts;
using System.Linq;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Libraries.StructuralCrossSectionMappers
{
    public sealed class StructuralParametricCrossSectionMapper
        : ISubClassObjectMapperForType<StructuralParametricCrossSection, ExcelStructuralCrossSection>
    {
        /// <summary>
        /// Supplies the material object for a row's material text on import.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        private readonly IStructuralCrossSectionParametersMapper parametersMapper;
        private readonly IEnumMapper enumMapper;

        public StructuralParametricCrossSectionMapper(IReferenceDictionary referenceDictionary, IStructuralCrossSectionParametersMapper parametersMapper, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.parametersMapper = parametersMapper;
            this.enumMapper = enumMapper;
        }

        public StructuralParametricCrossSection MapToAdm(ExcelStructuralCrossSection excelObject)
        {
            // The shape text must map to a ProfileLibraryId, since a null result fails the
            // IsNotNull check for Shape before Value is read. Parameters go in as read, without
            // the parameters mapper. The row's CrossSectionType and ObjectGrouping are not used
            // here.
            var cx = new StructuralParametricCrossSection(excelObject.Id, excelObject.Name,
                referenceDictionary.GetReferenceObject<StructuralMaterial>(excelObject.Material),
                enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ProfileLibraryId?>(excelObject.Shape).IsNotNull(nameof(excelObject.Shape)).Value,
                excelObject.Parameters)
            {
                // All seven section properties are copied one to one from their columns.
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
            return cx;
        }

        public ExcelStructuralCrossSection MapToExcel(StructuralParametricCrossSection analysisObject)
        {
            // The material is written by its name, which is the text import looks up. Material and
            // CrossSectionalProperties must be non-null, or these property reads throw.
            var excelObj = new ExcelStructuralCrossSection
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Material = analysisObject.Material.Name,
                
                Shape = enumMapper.EnumToString(analysisObject.Shape),
                Parameters = parametersMapper.MapParameters(analysisObject.Parameters).ToArray(),
                CrossSectionType = enumMapper.EnumToString(analysisObject.CrossSectionType),

                CrossSectionalPropertiesA = analysisObject.CrossSectionalProperties.A,
                CrossSectionalPropertiesIy = analysisObject.CrossSectionalProperties.Iy,
                CrossSectionalPropertiesIz = analysisObject.CrossSectionalProperties.Iz,
                CrossSectionalPropertiesIt = analysisObject.CrossSectionalProperties.It,
                CrossSectionalPropertiesIw = analysisObject.CrossSectionalProperties.Iw,
                CrossSectionalPropertiesWply = analysisObject.CrossSectionalProperties.Wply,
                CrossSectionalPropertiesWplz = analysisObject.CrossSectionalProperties.Wplz,
                ObjectGrouping = nameof(StructuralParametricCrossSection),
            };
            return excelObj;
        }
    }
}
