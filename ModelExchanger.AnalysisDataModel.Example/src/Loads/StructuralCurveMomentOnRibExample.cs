/*
 * Builds one example line moment, LF2, that acts along a rib in load case LC2. The rib B37 and the
 * load case are found by name in the model that the base class passes in. The moment is returned
 * as a one-element array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Example.Loads
{
    /// <summary>
    ///     Class for <see cref="StructuralCurveMoment{TCurveReference}" /> tests.
    /// </summary>
    public sealed class StructuralCurveMomentOnRibExample :
        BaseExample<StructuralCurveMoment<CurveStructuralReferenceOnRib>>
    {
        /// <summary>
        ///     Creates StructuralCurveMomentOnRibs.
        /// </summary>
        protected override IReadOnlyCollection<StructuralCurveMoment<CurveStructuralReferenceOnRib>>
            CreateAnalysisObjects(AnalysisModel model)
        {
            // The variable is spelled @case because case is a C# keyword; Single throws unless
            // exactly one load case is named LC2.
            StructuralLoadCase @case = model.OfType<StructuralLoadCase>().Single(x => x.Name == "LC2");
            // The rib reference takes only the rib, with no second argument as the edge and
            // opening references have.
            StructuralCurveMemberRib rib =
                model.OfType<StructuralCurveMemberRib>().Single(x => x.Name == "B37");

            var returnValue = new StructuralCurveMoment<CurveStructuralReferenceOnRib>[]
            {
                new StructuralCurveMoment<CurveStructuralReferenceOnRib>(
                    Guid.NewGuid(),
                    "LF2",
                    CurveForceAction.Rib,
                    TorquePerLength.FromKilonewtonMetersPerMeter(-2),
                    @case,
                    new CurveStructuralReferenceOnRib(rib))
                {
                    // Beyond the constructor arguments, only direction and coordinate system are
                    // set, so the -2 kN·m/m moment acts about X in the global system.
                    Direction = MomentDirection.X,
                    CoordinateSystem = CoordinateSystem.Global
                }
            };

            return returnValue;
        }
    }
}
