/*
 * Converts thermal surface loads between workbook rows and analysis-model objects. On import it
 * parses the variation text and resolves the load case, member and optional region by name through
 * the reference dictionary. It then picks one of four constructors, depending on whether the
 * variation is constant or linear and whether the region cell is filled. Any other variation value
 * throws. On export it writes the referenced objects by name and the variation as text, and copies
 * both values as they stand.
 */
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Loads
{
    /// <summary>Mapper between StructuralSurfaceActionThermal (ADM) objects and ExcelStructuralSurfaceActionThermal (Excel) types</summary>
    public sealed class StructuralSurfaceActionThermalMapper : ObjectMapperForTypeBase<StructuralSurfaceActionThermal, ExcelStructuralSurfaceActionThermal>
    {
        /// <summary>
        /// Turns the load case, member and region names from the row into model objects on import;
        /// export needs no lookups because it reads the names directly.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        /// <summary>
        /// Converts the variation between its workbook text and TemperatureVariation.
        /// </summary>
        private readonly IEnumMapper enumMapper;

        /// <inheritdoc />
        public StructuralSurfaceActionThermalMapper(IReferenceDictionary referenceDictionary, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.enumMapper = enumMapper;
        }

        /// <inheritdoc />
        public override StructuralSurfaceActionThermal MapToAdm(ExcelStructuralSurfaceActionThermal excelObject)
        {
            // The variation is checked first because it decides whether Value2 is required.
            TemperatureVariation variation = Guard.IsNotNull(enumMapper.StringToEnum<TemperatureVariation?>(excelObject.Variation), nameof(excelObject.Variation)).Value;
            // Because the variation guard runs before this lookup, an empty variation cell fails
            // before any name is resolved. The load case is resolved once and shared by all four
            // constructor calls. For example, a linear row with a region name and both values uses
            // the last call, which resolves the region here and guards Value2. A constant row with
            // an empty region cell uses the first call. On export, a load without a region writes
            // null to Member2DRegion, so re-importing that row takes the region-less branch again.
            var loadCase = referenceDictionary.GetReferenceObject<StructuralLoadCase>(nameOfObject: excelObject.LoadCase);
            // The member is always resolved, even when a region is given; the region is an extra
            // reference, not a replacement.
            var member2D = referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(nameOfObject: excelObject.Member2D);
            // Value1 is required for both variations.
            var value = Guard.IsNotNull(excelObject.Value1, nameof(excelObject.Value1)).Value;

            // A constant variation never reads Value2, so any value in that cell is dropped on
            // import. A linear variation requires Value2 and fails the guard when it is empty.
            var structuralSurfaceActionThermal = variation switch
            {
                TemperatureVariation.Constant => excelObject.Member2DRegion is null
                    ? new StructuralSurfaceActionThermal(
                        id: excelObject.Id,
                        name: excelObject.Name,
                        member2d: member2D,
                        loadCase: loadCase,
                        value: value)
                    : new StructuralSurfaceActionThermal(
                        id: excelObject.Id,
                        name: excelObject.Name,
                        member2d: member2D,
                        member2dRegion: referenceDictionary.GetReferenceObject<StructuralSurfaceMemberRegion>(nameOfObject: excelObject.Member2DRegion),
                        loadCase: loadCase,
                        value: value),

                TemperatureVariation.Linear => excelObject.Member2DRegion is null
                    ? new StructuralSurfaceActionThermal(
                        id: excelObject.Id,
                        name: excelObject.Name,
                        member2d: member2D,
                        loadCase: loadCase,
                        value: value,
                        value2: Guard.IsNotNull(excelObject.Value2, nameof(excelObject.Value2)).Value)
                    : new StructuralSurfaceActionThermal(
                        id: excelObject.Id,
                        name: excelObject.Name,
                        member2d: member2D,
                        member2dRegion: referenceDictionary.GetReferenceObject<StructuralSurfaceMemberRegion>(nameOfObject: excelObject.Member2DRegion),
                        loadCase: loadCase,
                        value: value,
                        value2: Guard.IsNotNull(excelObject.Value2, nameof(excelObject.Value2)).Value),

                _ => throw new ModelExchangerException("Unsupported TemperatureVariation.")
            };

            // The workbook has no ParentId column for thermal surface loads.
            return structuralSurfaceActionThermal;
        }

        /// <inheritdoc />
        public override ExcelStructuralSurfaceActionThermal MapToExcel(StructuralSurfaceActionThermal analysisObject) => new ExcelStructuralSurfaceActionThermal
        {
            Id = analysisObject.Id,
            Name = analysisObject.Name,
            Variation = enumMapper.EnumToString(analysisObject.Variation),
            Value1 = analysisObject.Value1,
            Value2 = analysisObject.Value2,
            Member2D = analysisObject.Member2D.Name,
            Member2DRegion = analysisObject.Member2DRegion?.Name,
            LoadCase = analysisObject.LoadCase.Name
        };
    }
}
