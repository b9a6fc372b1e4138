/*
 * Builds two line-force actions on edges of surface region R2 in load case LC2. The first is
 * uniform, uses the local system and is placed in relative coordinates. The second is trapezoidal,
 * uses the global system and is placed in absolute lengths. Each action sets its properties
 * explicitly and sets the coordinate pair it does not use to null.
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
    public sealed class StructuralCurveActionOnSubregionEdgeExample :
		BaseExample<StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge>>
	{
		/// <inheritdoc />
        protected override IReadOnlyCollection<StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge>> CreateAnalysisObjects(
			AnalysisModel model)
		{
			// Both lookups use Single, which throws unless exactly one object matches, so load
			// case LC2 and region R2 must be added to the model before this runs.
			StructuralLoadCase loadCase =
				model.OfType<StructuralLoadCase>().Single(analysisObject => analysisObject.Name == "LC2");
			StructuralSurfaceMemberRegion surfaceMemberRegion =
				model.OfType<StructuralSurfaceMemberRegion>().Single(analysisObject => analysisObject.Name == "R2");

			// The integer passed to each edge reference is 1 for the first action and 2 for the
			// second. The second action's magnitude is in kilograms-force per metre rather than
			// kilonewtons per metre.
			return new[]
			       {
				       new StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge>(
					       Guid.NewGuid(),
					       "LFS7",
					       CurveForceAction.SubregionEdge,
					       UnitsNet.ForcePerLength.FromKilonewtonsPerMeter(-3),
					       loadCase,
					       new CurveStructuralReferenceOnSubregionEdge(surfaceMemberRegion, 1))
					       {
						       // Relative 0 to 0.75 from the start covers three quarters of the
						       // edge, for example 0 to 3 m on a 4 m edge. The second action
						       // instead sets an absolute span of 0 to 2 m, nulls the relative
						       // pair and adds Value2 for its Trapezoidal distribution.
						       Type = ActionLoadType.Standard,
						       Distribution = CurveDistribution.Uniform,
						       Direction = ActionDirection.Z,
						       CoordinateSystem = CoordinateSystem.Local,
						       Location = Location.Length,
						       CoordinateDefinition = CoordinateDefinition.Relative,
						       Origin = Origin.FromStart,
						       Extent = ExtentOfForceOnBeam.Full,
						       StartPointRelative = 0,
						       EndPointRelative = 0.75,
						       StartPointAbsolute = null,
						       EndPointAbsolute = null,
						       EccentricityEy = UnitsNet.Length.FromMeters(0),
						       EccentricityEz = UnitsNet.Length.FromMeters(0)
					       },
				       new StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge>(
					       Guid.NewGuid(),
					       "LFS8",
					       CurveForceAction.SubregionEdge,
					       UnitsNet.ForcePerLength.FromKilogramsForcePerMeter(-3),
					       loadCase,
					       new CurveStructuralReferenceOnSubregionEdge(surfaceMemberRegion, 2))
					       {
						       Type = ActionLoadType.Standard,
						       Distribution = CurveDistribution.Trapezoidal,
						       Direction = ActionDirection.Z,
						       CoordinateSystem = CoordinateSystem.Global,
						       Location = Location.Length,
						       CoordinateDefinition = CoordinateDefinition.Absolute,
						       Origin = Origin.FromStart,
						       Extent = ExtentOfForceOnBeam.Full,
						       StartPointRelative = null,
						       EndPointRelative = null,
						       StartPointAbsolute = UnitsNet.Length.Zero,
						       EndPointAbsolute = UnitsNet.Length.FromMeters(2),
						       EccentricityEy = UnitsNet.Length.FromMeters(0),
						       EccentricityEz = UnitsNet.Length.FromMeters(0),
						       Value2 = UnitsNet.ForcePerLength.FromKilogramsForcePerMeter(1)
					       }
			       };
		}
	}
}
