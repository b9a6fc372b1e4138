/*
 * Creates two point forces, F7 and F8, of -3 kN each in load case LC2. F7 sits on beam B3 and F8
 * on beam B4, both at relative position 0.5 along the beam. The beams and the load case are looked
 * up by name in the model through dictionaries.
 */
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;

namespace ModelExchanger.AnalysisDataModel.Example.Loads
{
    public sealed class StructuralPointActionOnBeamExample : BaseExample<StructuralPointAction<PointStructuralReferenceOnBeam>>
    {
        protected override IReadOnlyCollection<StructuralPointAction<PointStructuralReferenceOnBeam>> CreateAnalysisObjects(AnalysisModel model)
        {
            // ToDictionary throws ArgumentException when two curve members share a name. The
            // indexer throws KeyNotFoundException when B3 or B4 is absent.
            IReadOnlyDictionary<string, StructuralCurveMember> curveMemberDictionary = model.OfType<StructuralCurveMember>().ToDictionary(x => x.Name, x => x);
            // The same duplicate and missing-key rules apply to load cases. Only "LC2" is read
            // from this dictionary.
            IReadOnlyDictionary<string, StructuralLoadCase> analysisLoadCaseDictionary = model.OfType<StructuralLoadCase>().ToDictionary(x => x.Name, x => x);

            // The two forces differ only in name and beam. Each builds its own beam reference, so
            // setting RelativePositionX on one does not affect the other.
            return new StructuralPointAction<PointStructuralReferenceOnBeam>[]
            {
                new StructuralPointAction<PointStructuralReferenceOnBeam>(
                    id: System.Guid.NewGuid(),
                    name: "F7",
                    value: Force.FromKilonewtons(-3),
                    loadCase: analysisLoadCaseDictionary["LC2"],
                    forceAction: PointForceAction.OnBeam,
                    reference: new PointStructuralReferenceOnBeam(curveMemberDictionary["B3"]) { RelativePositionX = 0.5 })
                {
                    // Direction Z is given in the Global coordinate system rather than the beam's
                    // local one.
                    Direction = ActionDirection.Z,
                    CoordinateSystem = CoordinateSystem.Global,
                },
                new StructuralPointAction<PointStructuralReferenceOnBeam>(
                    id: System.Guid.NewGuid(),
                    name: "F8",
                    value: Force.FromKilonewtons(-3),
                    loadCase: analysisLoadCaseDictionary["LC2"],
                    forceAction: PointForceAction.OnBeam,
                    reference: new PointStructuralReferenceOnBeam(curveMemberDictionary["B4"]) { RelativePositionX = 0.5 })
                {
                    Direction = ActionDirection.Z,
                    CoordinateSystem = CoordinateSystem.Global,
                }
            };
        }
    }
}
