/*
 * Converts structural materials between the analysis model and workbook rows in both directions,
 * with one injected enum mapper handling the material type. On import the type text becomes a
 * required enum, and empty numeric cells fall back to zero quantities. On export every property is
 * copied across, and the type is written back as text.
 */
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.Excel.DataAccess.Models.Libraries;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Libraries
{
    /// <summary>
    /// Mapper between StructuralMaterial (ADM) and ExcelStructuralMaterial (Excel) types
    /// </summary>
    public sealed class StructuralMaterialMapper : ObjectMapperForTypeBase<StructuralMaterial, ExcelStructuralMaterial>
    {
        /// <summary>
        /// Used both ways: StringToEnum for the type on import and EnumToString on export.
        /// </summary>
        private readonly IEnumMapper enumMapper;

        public StructuralMaterialMapper(IEnumMapper enumMapper)
        {
            this.enumMapper = enumMapper;
        }

        /// <inheritdoc />
        public override StructuralMaterial MapToAdm(ExcelStructuralMaterial excelObject)
        {
            // Type is the only material field that must be present. The guard comes before
            // construction so that a missing type fails with its name instead of through .Value.
            Guard.IsNotNull(excelObject.Type, nameof(excelObject.Type));

            // Id, Name and Quality go to the constructor as they are, while each empty numeric
            // cell becomes a zero of its unit. For example, a blank Poisson cell imports as 0, so
            // exporting that material writes 0 where the cell was empty. Subtype and
            // DesignProperties are passed through without checks.
            var analysisObject = new StructuralMaterial(excelObject.Id, excelObject.Name, enumMapper.StringToEnum<MaterialType?>(excelObject.Type).Value, excelObject.Quality)
            {
                Subtype = excelObject.Subtype,
                UnitMass = excelObject.UnitMass ?? Density.Zero,
                EModulus = excelObject.EModulus ?? Pressure.Zero,
                GModulus = excelObject.GModulus ?? Pressure.Zero,
                PoissonCoefficient = excelObject.PoissonCoefficient ?? 0,
                ThermalExpansion = excelObject.ThermalExpansion ?? CoefficientOfThermalExpansion.Zero,
                DesignProperties = excelObject.DesignProperties
            };

            return analysisObject;
        }

        /// <inheritdoc />
        public override ExcelStructuralMaterial MapToExcel(StructuralMaterial analysisObject)
        {
            // Only the type is converted; every other value is copied straight into the matching
            // workbook column.
            var excel = new ExcelStructuralMaterial
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Type = enumMapper.EnumToString(analysisObject.Type),
                Subtype = analysisObject.Subtype,
                Quality = analysisObject.Quality,
                UnitMass = analysisObject.UnitMass,
                EModulus = analysisObject.EModulus,
                GModulus = analysisObject.GModulus,
                PoissonCoefficient = analysisObject.PoissonCoefficient,
                ThermalExpansion = analysisObject.ThermalExpansion,
                DesignProperties = analysisObject.DesignProperties
            };

            return excel;
        }
    }
}
