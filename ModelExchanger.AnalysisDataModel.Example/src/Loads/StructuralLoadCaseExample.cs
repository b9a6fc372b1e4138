/*
 * Creates the three load cases LC1, LC2 and LC3, and ties each one to a load group that the model
 * already holds, looked up by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Example.Loads
{
    public sealed class StructuralLoadCaseExample : BaseExample<StructuralLoadCase>
    {
        protected override IReadOnlyCollection<StructuralLoadCase> CreateAnalysisObjects(AnalysisModel model)
        {
            // ToDictionary throws ArgumentException when two groups share a name. The indexer
            // below throws KeyNotFoundException when LG1, LG6 or LG8 is absent, so those groups
            // must be in the model first.
            IReadOnlyDictionary<string, StructuralLoadGroup> analysisLoadGroupDictionary = model.OfType<StructuralLoadGroup>().ToDictionary(x => x.Name, x => x);

            // Only LC3 sets Duration. LC1 and LC2 keep whatever Duration their constructor leaves.
            return new StructuralLoadCase[]
            {
                new StructuralLoadCase(
                    id: System.Guid.NewGuid(),
                    name: "LC1",
                    actionType: ActionType.Permanent,
                    loadGroup: analysisLoadGroupDictionary["LG1"],
                    loadType: LoadCaseType.Live),

                new StructuralLoadCase(
                    id: System.Guid.NewGuid(),
                    name: "LC2",
                    actionType: ActionType.Accidental,
                    loadGroup: analysisLoadGroupDictionary["LG6"],
                    loadType: LoadCaseType.Wind),

                new StructuralLoadCase(
                    id: System.Guid.NewGuid(),
                    name: "LC3",
                    actionType: ActionType.Variable,
                    loadGroup: analysisLoadGroupDictionary["LG8"],
                    loadType: LoadCaseType.Wind)
                {
                    Duration = Duration.Permanent
                },
            };
        }
    }
}
