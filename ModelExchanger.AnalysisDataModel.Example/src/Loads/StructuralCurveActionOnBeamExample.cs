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
	/// Adds line forces in load case LC2 on beams B5 and B6: a uniform force over the whole of B5
	/// and a trapezoidal force on an absolute stretch of B6.
	/// </summary>
    public sealed class StructuralCurveActionOnBeamExample :
		BaseExample<StructuralCurveAction<CurveStructuralReferenceOnBeam>>
	{
		/// <inheritdoc />
        protected override IReadOnlyCollection<StructuralCurveAction<CurveStructuralReferenceOnBeam>> CreateAnalysisObjects(
			AnalysisModel model)
		{
			// Single throws unless exactly one member of each name and one load case "LC2" exist.
			StructuralCurveMember structuralCurveMember =
				model.OfType<StructuralCurveMember>().Single(x => x.Name == "B5");
			StructuralCurveMember structuralCurveMember2 =
				model.OfType<StructuralCurveMember>().Single(x => x.Name == "B6");
			StructuralLoadCase loadCase =
				model.OfType<StructuralLoadCase>().Single(x => x.Name == "LC2");

			return new[]
			       {
				       new StructuralCurveAction<CurveStructuralReferenceOnBeam>(
					       Guid.NewGuid(),
					       "LF1",
					       CurveForceAction.Beam,
					       ForcePerLength.FromKilonewtonsPerMeter(-1),
					       loadCase,
					       new CurveStructuralReferenceOnBeam(structuralCurveMember))
					       {
						       // Relative 0 to 1 with a full extent spreads the load over the
						       // whole beam.
						       Direction = ActionDirection.Z,
						       CoordinateSystem = CoordinateSystem.Global,
						       Location = Location.Length,
						       Extent = ExtentOfForceOnBeam.Full,
						       CoordinateDefinition = CoordinateDefinition.Relative,
						       Origin = Origin.FromStart,
						       StartPointRelative = 0,
						       EndPointRelative = 1
					       },
				       new StructuralCurveAction<CurveStructuralReferenceOnBeam>(
					       Guid.NewGuid(),
					       "LF2",
					       CurveForceAction.Beam,
					       ForcePerLength.FromKilonewtonsPerMeter(-2),
					       loadCase,
					       new CurveStructuralReferenceOnBeam(structuralCurveMember2))
					       {
						       // Value2 makes the load trapezoidal, from -2 kN/m at 0.5 m to -4
						       // kN/m at 1.5 m, along the beam's local Z.
						       Value2 = ForcePerLength.FromKilonewtonsPerMeter(-4),
						       Distribution = CurveDistribution.Trapezoidal,
						       Direction = ActionDirection.Z,
						       CoordinateSystem = CoordinateSystem.Local,
						       Location = Location.Length,
						       Extent = ExtentOfForceOnBeam.Full,
						       CoordinateDefinition = CoordinateDefinition.Absolute,
						       Origin = Origin.FromStart,
						       StartPointRelative = null,
						       EndPointRelative = null,
						       StartPointAbsolute = Length.FromMeters(0.5),
						       EndPointAbsolute = Length.FromMeters(1.5)
					       }
			       };
		}
	}
}
