/*
 * Converts structural cross sections between the analysis model and their spreadsheet row form by
 * handing each one to one of five subtype mappers. When reading a row, it first cuts the material
 * cell down to its first semicolon-separated entry. It then parses the cross-section type string
 * into an enum and passes the row to the mapper for that type. When writing, it picks the mapper
 * from the runtime subclass of the analysis object. Beyond the injected mappers it keeps no state,
 * so the two directions do not depend on each other.
 */
using GarveNor.CodeContracts;

using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Libraries;

using ModelExchanger.Excel.DataAccess.Models.Libraries;

using System;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Libraries.StructuralCrossSectionMappers
{
    /// <summary>
    /// Both directions must cover the same set of subtypes, so adding a cross-section kind means
    /// adding a mapper field, a constructor parameter and a case in each switch.
    /// </summary>
    public sealed class StructuralCrossSectionMapper : ObjectMapperForTypeBase<StructuralCrossSection, ExcelStructuralCrossSection>
    {
        private readonly ISubClassObjectMapperForType<StructuralParametricCrossSection, ExcelStructuralCrossSection> structuralParametricCrossSectionMapper;
        private readonly ISubClassObjectMapperForType<StructuralCompoundCrossSection, ExcelStructuralCrossSection> structuralCompoundCrossSectionMapper;
        private readonly ISubClassObjectMapperForType<StructuralManufacturedCrossSection, ExcelStructuralCrossSection> structuralManufacturedCrossSectionMapper;
        private readonly ISubClassObjectMapperForType<StructuralCombinationCrossSection, ExcelStructuralCrossSection> structuralCombinationCrossSectionMapper;
        private readonly ISubClassObjectMapperForType<StructuralGeneralCrossSection, ExcelStructuralCrossSection> structuralGeneralCrossSectionMapper;
        private readonly IEnumMapper enumMapper;

        /// <summary>
        /// The injected mappers are stored without checks, so a missing one only shows up when a
        /// row or object of its type is actually mapped.
        /// </summary>
        public StructuralCrossSectionMapper(
            ISubClassObjectMapperForType<StructuralParametricCrossSection, ExcelStructuralCrossSection> structuralParametricCrossSectionMapper,
            ISubClassObjectMapperForType<StructuralCompoundCrossSection, ExcelStructuralCrossSection> structuralCompoundCrossSectionMapper,
            ISubClassObjectMapperForType<StructuralManufacturedCrossSection, ExcelStructuralCrossSection> structuralManufacturedCrossSectionMapper,
            ISubClassObjectMapperForType<StructuralCombinationCrossSection, ExcelStructuralCrossSection> structuralCombinationCrossSectionMapper,
            ISubClassObjectMapperForType<StructuralGeneralCrossSection, ExcelStructuralCrossSection> structuralGeneralCrossSectionMapper, IEnumMapper enumMapper)
        {
            this.structuralParametricCrossSectionMapper = structuralParametricCrossSectionMapper;
            this.structuralCompoundCrossSectionMapper = structuralCompoundCrossSectionMapper;
            this.structuralManufacturedCrossSectionMapper = structuralManufacturedCrossSectionMapper;
            this.structuralCombinationCrossSectionMapper = structuralCombinationCrossSectionMapper;
            this.structuralGeneralCrossSectionMapper = structuralGeneralCrossSectionMapper;
            this.enumMapper = enumMapper;
        }

        public override StructuralCrossSection MapToAdm(ExcelStructuralCrossSection excelObject)
        {
            // This changes the caller's object in place, so the trimmed material stays on the row
            // after mapping; for example "A;B" becomes "A", and a value without a semicolon is
            // left as it is.
            if (excelObject.Material.Contains(";"))
                excelObject.Material = excelObject.Material.Split(';')[0];

            // The type is parsed into a nullable enum so the guard, reporting the CrossSectionType
            // property name, can reject a parse that gave no value before Value is read.
            switch (Guard.IsNotNull(enumMapper.StringToEnum<CrossSectionType?>(excelObject.CrossSectionType), nameof(excelObject.CrossSectionType)).Value)
            {
                case CrossSectionType.Parametric:
                    return structuralParametricCrossSectionMapper.MapToAdm(excelObject);
                case CrossSectionType.Compound:
                    return structuralCompoundCrossSectionMapper.MapToAdm(excelObject);
                case CrossSectionType.Manufactured:
                    return structuralManufacturedCrossSectionMapper.MapToAdm(excelObject);
                case CrossSectionType.Combination:
                    return structuralCombinationCrossSectionMapper.MapToAdm(excelObject);
                case CrossSectionType.General:
                    return structuralGeneralCrossSectionMapper.MapToAdm(excelObject);
                // Only enum values without a case above land here, and the message echoes the raw
                // string from the row.
                default:
                    throw new NotSupportedException($"Cross section type '{excelObject.CrossSectionType}' is not supported");
            }
        }

        public override ExcelStructuralCrossSection MapToExcel(StructuralCrossSection analysisObject)
        {
            // The mapper is chosen from the runtime type, not the CrossSectionType property, so an
            // object whose property disagrees with its class still goes to its class's mapper.
            switch (analysisObject)
            {
                case StructuralParametricCrossSection structuralParametricCrossSection:
                    return structuralParametricCrossSectionMapper.MapToExcel(structuralParametricCrossSection);
                case StructuralCompoundCrossSection structuralCompoundCrossSection:
                    return structuralCompoundCrossSectionMapper.MapToExcel(structuralCompoundCrossSection);
                case StructuralManufacturedCrossSection structuralManufacturedCrossSection:
                    return structuralManufacturedCrossSectionMapper.MapToExcel(structuralManufacturedCrossSection);
                case StructuralCombinationCrossSection structuralCombinationCrossSection:
                    return structuralCombinationCrossSectionMapper.MapToExcel(structuralCombinationCrossSection);
                case StructuralGeneralCrossSection structuralGeneralCrossSection:
                    return structuralGeneralCrossSectionMapper.MapToExcel(structuralGeneralCrossSection);
                // Any other subclass of StructuralCrossSection ends here, and the message reports
                // that object's CrossSectionType property.
                default:
                    throw new NotSupportedException($"Cross section type '{analysisObject.CrossSectionType}' is not supported");
            }
        }
    }
}
