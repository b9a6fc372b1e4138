/*
 * Converts load combinations in both directions between the analysis model and the Excel model,
 * choosing the direction from the exact runtime type of the source. Going to Excel, the
 * combination's items are spread into three parallel arrays of load case names, factors and
 * multipliers. Coming back, those arrays are read by the same index, load cases are looked up by
 * name through the context, and the result is added to the context dictionary. Enum values in both
 * directions are converted through the context's mapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AutoMapper;

using GarveNor.Extensions;

using ModelExchanger.AnalysisDataModel.Loads;
using SAF.DataAccess.Models.Loads;

namespace ModelExchanger.Excel.Conversion.Implementation.TypeConverters
{
    /// <summary>
    /// Converts load combinations between the analysis model and the Excel model.
    /// </summary>
    public sealed class LoadCombinationTypesConverter<TSource, TDestination> : ITypeConverter<TSource, TDestination>
        where TDestination : class
    {
        public TDestination Convert(TSource source, TDestination destination, ResolutionContext context)
        {
            // GetType gives the exact runtime type, so a subclass of either combination type falls
            // through to NotImplementedException, as does any other type. A null source throws
            // when GetType is called.
            var t = source.GetType();
            if (typeof(StructuralLoadCombination) == t)
            {
                return
                    ConvertToExcel(source as StructuralLoadCombination, destination as ExcelStructuralLoadCombination,
                        context) as TDestination;
            }
            else if (typeof(ExcelStructuralLoadCombination) == t)
            {
                var dest = ConvertToCore(source as ExcelStructuralLoadCombination, destination as StructuralLoadCombination, context);
                // Only the Excel-to-core direction adds its result to the context dictionary.
                context.AddItemToDictionary(dest);
                return dest as TDestination;
            }

            throw new NotImplementedException();
        }

        private ExcelStructuralLoadCombination ConvertToExcel(
            StructuralLoadCombination source, ExcelStructuralLoadCombination destination,
            ResolutionContext context)
        {
            // A null destination gets a new object; an existing one has every property below
            // overwritten.
            if (destination == null) destination = new ExcelStructuralLoadCombination();
            destination.Id = source.Id;
            destination.Name = source.Name;
            destination.Category = context.Mapper.Map<SAF.DataAccess.Models.Enums.ExcelLoadCaseCombinationCategory?>(
                source.Category);
            destination.NationalStandard =
                context.Mapper
                    .Map<SAF.DataAccess.Models.Enums.ExcelLoadCaseCombinationStandard?>(source.NationalStandard);
            destination.Type = context.Mapper.Map<SAF.DataAccess.Models.Enums.ExcelLoadCaseCombinationType?>(source.Type);
            destination.Description = source.Description;
            var loadCases = new List<string>();
            var factors = new List<double?>();
            var multiplier = new List<double?>();

            // Each item adds one entry to each list, so index i of LoadCases, LoadFactors and
            // LoadMultipliers always describes the same item.
            foreach (var va in source)
            {
                loadCases.Add(va.LoadCase.Name);
                factors.Add(va.Factor);
                multiplier.Add(va.Multiplier);
            }

            destination.LoadCases = loadCases.ToArray();
            destination.LoadFactors = factors.ToArray();
            destination.LoadMultipliers = multiplier.ToArray();
            return destination;
        }

        private StructuralLoadCombination ConvertToCore(
            ExcelStructuralLoadCombination source, StructuralLoadCombination destination,
            ResolutionContext context)
        {
            var datum = new List<ModelExchanger.AnalysisDataModel.Subtypes.StructuralLoadCombinationData>();
            // The loop runs over LoadCases, so LoadFactors and LoadMultipliers must be at least as
            // long.
            for (var i = 0; i < source.LoadCases.Length; i++)
            {
                // Rows with a null load case name are dropped, and a missing factor or multiplier
                // defaults to 1. For example, LoadCases ["LC1", null, "LC2"] with factors [1.35,
                // 0.9, null] gives two entries: LC1 with factor 1.35 and LC2 with factor 1. The
                // 0.9 is never read.
                if (source.LoadCases[i] != null)
                {
                    var loadCase = context.GetReferenceObject<StructuralLoadCase>(source.LoadCases[i]);
                    var factor = source.LoadFactors[i] ?? 1;
                    var multiplier = source.LoadMultipliers[i] ?? 1;
                    datum.Add(new ModelExchanger.AnalysisDataModel.Subtypes.StructuralLoadCombinationData(loadCase,
                        factor, multiplier));
                }
            }

            // When a destination is passed in, its Id, Name, Category and load case entries stay
            // as they were, and the datum list built above is not used. Only Description,
            // NationalStandard and Type are set below.
            if (destination == null)
            {
                destination = new StructuralLoadCombination(source.Id, source.Name,
                    context.Mapper
                        .Map<ModelExchanger.AnalysisDataModel.Enums.LoadCaseCombinationCategory>(source.Category),
                    datum);
            }

            destination.Description = source.Description;
            destination.NationalStandard =
                context.Mapper.Map<ModelExchanger.AnalysisDataModel.Enums.LoadCaseCombinationStandard?>(source
                    .NationalStandard);
            destination.Type =
                context.Mapper.Map<ModelExchanger.AnalysisDataModel.Enums.LoadCaseCombinationType?>(source.Type);
            return destination;
        }
    }
}
