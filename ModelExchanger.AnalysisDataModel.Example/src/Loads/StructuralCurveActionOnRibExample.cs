/*
 * Builds one line-force action of -3 kN/m on rib B37 in load case LC2, using objects the model
 * already holds. CreateAnalysisObjects looks both up by name, wraps the rib in a rib curve
 * reference and returns the action in a one-element array.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;

using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Example.Loads
{
	/// <inheritdoc />
    public sealed class StructuralCurveActionOnRibExample :
		BaseExample<StructuralCurveAction<CurveStructuralReferenceOnRib>>
	{
		/// <inheritdoc />
        protected override IReadOnlyCollection<StructuralCurveAction<CurveStructuralReferenceOnRib>> CreateAnalysisObjects(
			AnalysisModel model)
		{
			// Single throws unless exactly one rib is named B37, so that rib, and likewise load
			// case LC2, must be in the model before this runs.
			StructuralCurveMemberRib structuralCurveMemberRib =
				model.OfType<StructuralCurveMemberRib>().Single(x => x.Name == "B37");
			StructuralLoadCase loadCase =
				model.OfType<StructuralLoadCase>().Single(x => x.Name == "LC2");

			return new[]
			       {
				       new StructuralCurveAction<CurveStructuralReferenceOnRib>(
					       Guid.NewGuid(),
					       "LFS6",
					       CurveForceAction.Rib,
					       UnitsNet.ForcePerLength.FromKilonewtonsPerMeter(-3),
					       loadCase,
					       new CurveStructuralReferenceOnRib(structuralCurveMemberRib))
					       {
						       // With Relative coordinates, 0.2 and 0.8 are fractions of the rib,
						       // so a 10 m rib would be loaded from 2 m to 8 m.
						       Direction = ActionDirection.Z,
						       CoordinateSystem = CoordinateSystem.Global,
						       CoordinateDefinition = CoordinateDefinition.Relative,
						       StartPointRelative = 0.2,
						       EndPointRelative = 0.8
					       }
			       };
		}
	}
}
