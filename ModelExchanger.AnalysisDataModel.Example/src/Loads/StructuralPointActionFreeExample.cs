/*
 * Creates a single point force, FF1, in load case LC2. It is not attached to any member and is
 * placed by its own coordinates (2, 17, 0) m, with a value of -1 kN.
 */
using System.Collections.Generic;
using System.Linq;
using UnitsNet;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Example.Loads
{
    public sealed class StructuralPointActionFreeExample : BaseExample<StructuralPointActionFree>
    {
        protected override IReadOnlyCollection<StructuralPointActionFree> CreateAnalysisObjects(AnalysisModel model)
        {
            // Single throws unless exactly one load case is named "LC2".
            StructuralLoadCase analysisLoadCase = model.OfType<StructuralLoadCase>()
                .Single(x => x.Name == "LC2");

            return new StructuralPointActionFree[]
            {
                new StructuralPointActionFree(
                    id: System.Guid.NewGuid(),
                    name: "FF1",
                    loadCase: analysisLoadCase,
                    value: Force.FromKilonewtons(-1),
                    locationX: Length.FromMeters(2),
                    locationY: Length.FromMeters(17),
                    locationZ: Length.FromMeters(0))
                {
                    // Validity is set to Both. The force's other optional properties keep their
                    // constructor values.
                    Validity = Validity.Both,
                }
            };
        }
    }
}
