/*
 * Builds one distributed moment of -2 kN·m per metre on member B37 in load case LC2. The member is
 * wrapped in a beam curve reference, and the moment is returned in a one-element array.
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
    public sealed class StructuralCurveMomentOnBeamExample :
		BaseExample<StructuralCurveMoment<CurveStructuralReferenceOnBeam>>
	{
		/// <inheritdoc />
        protected override IReadOnlyCollection<StructuralCurveMoment<CurveStructuralReferenceOnBeam>> CreateAnalysisObjects(
			AnalysisModel model)
		{
			// Single throws unless exactly one StructuralCurveMember is named B37, so that member
			// must exist in the model before this runs.
			StructuralCurveMember structuralCurveMember =
				model.OfType<StructuralCurveMember>().Single(x => x.Name == "B37");
			StructuralLoadCase loadCase =
				model.OfType<StructuralLoadCase>().Single(x => x.Name == "LC2");

			return new[]
			       {
				       new StructuralCurveMoment<CurveStructuralReferenceOnBeam>(
					       Guid.NewGuid(),
					       "LF1",
					       CurveForceAction.Beam,
					       UnitsNet.TorquePerLength.FromKilonewtonMetersPerMeter(-2),
					       loadCase,
					       new CurveStructuralReferenceOnBeam(structuralCurveMember))
					       {
						       // Only the moment direction is set here, so every other property
						       // keeps whatever value the constructor leaves.
						       Direction = MomentDirection.Z
					       }
			       };
		}
	}
}
