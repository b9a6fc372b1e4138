/*
 * Builds two load combinations, CO1 and CO2, from the load cases LC1 and LC2 that are already in
 * the model. Each combination lists one data entry per load case, and each entry pairs the case
 * with two numbers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.Example.Loads
{
    public sealed class StructuralLoadCombinationExample : BaseExample<StructuralLoadCombination>
    {
        protected override IReadOnlyCollection<StructuralLoadCombination> CreateAnalysisObjects(AnalysisModel model)
        {
            // ToDictionary throws ArgumentException on duplicate load case names. Indexing "LC1"
            // or "LC2" throws KeyNotFoundException when that case is missing.
            IReadOnlyDictionary<string, StructuralLoadCase> analysisLoadCases = model.OfType<StructuralLoadCase>().ToDictionary(x => x.Name, x => x);

            // Both combinations look up the same two dictionary entries, so CO1 and CO2 point at
            // the same LC1 and LC2 objects the model holds.
            return new StructuralLoadCombination[]
            {
                new StructuralLoadCombination(
                    id: Guid.NewGuid(),
                    name: "CO1",
                    category: LoadCaseCombinationCategory.UltimateLimitState,
                    items:
                        new StructuralLoadCombinationData[]
                        {
                            new StructuralLoadCombinationData(analysisLoadCases["LC1"], 2.5, 3),
                            new StructuralLoadCombinationData(analysisLoadCases["LC2"], 1.0, 2),
                        }
                    )
                {
                    // Only CO1 sets Description and only CO2 sets Type. Any property left unset
                    // keeps the constructor's value.
                    Description = "Load combination description",
                },

                new StructuralLoadCombination(
                    id: Guid.NewGuid(),
                    name: "CO2",
                    category: LoadCaseCombinationCategory.ServiceabilityLimitState,
                    items:
                        new StructuralLoadCombinationData[]
                        {
                            new StructuralLoadCombinationData(analysisLoadCases["LC1"], 1.0, 1),
                            new StructuralLoadCombinationData(analysisLoadCases["LC2"], 2.0, 1),
                        }
                    )
                {
                    Type = LoadCaseCombinationType.Characteristic,
                },
            };
        }
    }
}
