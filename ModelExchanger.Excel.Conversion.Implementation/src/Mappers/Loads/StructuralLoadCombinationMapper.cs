/*
 * Converts load combinations between the analysis model and their spreadsheet rows in both
 * directions. Reading builds the combination from the row's required category, its optional
 * national standard and a list of load case entries rebuilt from three parallel columns. Writing
 * flattens each entry of the combination back into those same three columns, in enumeration order.
 */
using System.Collections.Generic;
using System.Linq;

using GarveNor.CodeContracts;
using GarveNor.Mappers;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Subtypes;

using ModelExchanger.Excel.DataAccess.Models.Loads;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Loads
{
    /// <summary>
    /// Object to object mapper for <see cref="StructuralLoadCombination"/> and <see cref="ExcelStructuralLoadCombination"/>.
    /// </summary>
    public sealed class StructuralLoadCombinationMapper : ObjectMapperForTypeBase<StructuralLoadCombination, ExcelStructuralLoadCombination>
    {
        /// <summary>
        /// Resolves load case names from the sheet into the load case objects they refer to when
        /// reading.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        private readonly IEnumMapper enumMapper;

        public StructuralLoadCombinationMapper(IReferenceDictionary referenceDictionary, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.enumMapper = enumMapper;
        }

        /// <inheritdoc />
        public override StructuralLoadCombination MapToAdm(ExcelStructuralLoadCombination excelObject)
        {
            // Category is required and is checked for null before the conversion; NationalStandard
            // stays null when the spreadsheet leaves it empty. The sheet has no Type column.
            var admObject = new StructuralLoadCombination(excelObject.Id, excelObject.Name,
                enumMapper.StringToEnum<LoadCaseCombinationCategory?>(excelObject.Category).IsNotNull(nameof(excelObject.Category)).Value,
                this.GetCombinations(excelObject))
                {
                    Description = excelObject.Description,
                    NationalStandard = enumMapper.StringToEnum<LoadCaseCombinationStandard?>(excelObject.NationalStandard),
                };

            return admObject;
        }

        /// <inheritdoc />
        public override ExcelStructuralLoadCombination MapToExcel(StructuralLoadCombination analysisObject)
        {
            var excelObject = new ExcelStructuralLoadCombination
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Description = analysisObject.Description,
                Category = enumMapper.EnumToString(analysisObject.Category),
                NationalStandard = enumMapper.EnumToString(analysisObject.NationalStandard),
                LoadCases = analysisObject.Select(data => data.LoadCase.Name).ToArray(),
                LoadMultipliers = analysisObject.Select(data => (double?)data.Multiplier).ToArray(),
                LoadFactors = analysisObject.Select(data => (double?)data.Factor).ToArray()
            };

            return excelObject;
        }

        /// <summary>
        /// Walks the load case column by index and reads the factor and multiplier at the same
        /// index, so both of those arrays must be at least as long as LoadCases. An empty load case
        /// cell is skipped together with its factor and multiplier, and an empty factor or
        /// multiplier defaults to 1. Example: cases ["LC1", null, "LC2"] with factors [1.35, 1.5,
        /// null] give two entries, LC1 with 1.35 and LC2 with 1.
        /// </summary>
        private IReadOnlyList<StructuralLoadCombinationData> GetCombinations(ExcelStructuralLoadCombination excelObject)
        {
            var list = new List<StructuralLoadCombinationData>();

            for (int i = 0; i < excelObject.LoadCases.Length; i++)
            {
                if (excelObject.LoadCases[i] != null)
                {
                    StructuralLoadCase structuralLoadCase = this.referenceDictionary.GetReferenceObject<StructuralLoadCase>(excelObject.LoadCases[i]);
                    var factor = excelObject.LoadFactors[i] ?? 1;
                    var multiplier = excelObject.LoadMultipliers[i] ?? 1;
                    list.Add(new StructuralLoadCombinationData(structuralLoadCase, factor, multiplier));
                }
            }

            return list;
        }
    }
}
