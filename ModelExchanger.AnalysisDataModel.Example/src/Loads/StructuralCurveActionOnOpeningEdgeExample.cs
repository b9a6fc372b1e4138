/*
 * Builds two example line loads on edge index 3 of opening O7 under load case LC2, both looked up
 * by name with Single. LFS9 is a uniform 2 kN/m load in global Y over the relative range 0.5 to 1.
 * LFS10 is a trapezoidal load in local Y over the whole edge, with values given in kilograms-force
 * per meter.
 */
using ModelExchanger.AnalysisDataModel.Loads;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;

namespace ModelExchanger.AnalysisDataModel.Example.Loads
{
  public sealed class StructuralCurveActionOnOpeningEdgeExample : BaseExample<StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>>
  {
    protected override IReadOnlyCollection<StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>> CreateAnalysisObjects(AnalysisModel model)
    {
      var loadCase = model.OfType<StructuralLoadCase>().Single(analysisObject => analysisObject.Name == "LC2");
      var opening = model.OfType<StructuralSurfaceMemberOpening>().Single(analysisObject => analysisObject.Name == "O7");

      // StartPointRelative 0.5 and EndPointRelative 1 cover the second half of the edge. The
      // absolute points stay null because the definition is Relative.
      var action1 = new StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>(System.Guid.NewGuid(),
        "LFS9", CurveForceAction.OpeningEdge, UnitsNet.ForcePerLength.FromKilonewtonsPerMeter(2), loadCase, new CurveStructuralReferenceOnOpeningEdge(opening, 3))
      {
        Type = ActionLoadType.Standard,
        Distribution = CurveDistribution.Uniform,
        Direction = ActionDirection.Y,
        CoordinateSystem = CoordinateSystem.Global,
        Location = Location.Length,
        CoordinateDefinition = CoordinateDefinition.Relative,
        Origin = Origin.FromStart,
        Extent = ExtentOfForceOnBeam.UntilTheEnd,
        StartPointRelative = 0.5,
        EndPointRelative = 1,
        StartPointAbsolute = null,
        EndPointAbsolute = null,
        EccentricityEy = UnitsNet.Length.FromMeters(0),
        EccentricityEz = UnitsNet.Length.FromMeters(0),
      };

      // The first value is -4 kgf/m and Value2 is 2 kgf/m. UnitsNet keeps each quantity's unit, so
      // these can sit beside LFS9's kN/m value.
      var action2 = new StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>(System.Guid.NewGuid(),
       "LFS10", CurveForceAction.OpeningEdge, UnitsNet.ForcePerLength.FromKilogramsForcePerMeter(-4), loadCase, new CurveStructuralReferenceOnOpeningEdge(opening, 3))
      {
        Type = ActionLoadType.Standard,
        Distribution = CurveDistribution.Trapezoidal,
        Direction = ActionDirection.Y,
        CoordinateSystem = CoordinateSystem.Local,
        Location = Location.Length,
        CoordinateDefinition = CoordinateDefinition.Relative,
        Origin = Origin.FromStart,
        Extent = ExtentOfForceOnBeam.UntilTheEnd,
        StartPointRelative = 0,
        EndPointRelative = 1,
        StartPointAbsolute = null,
        EndPointAbsolute = null,
        EccentricityEy = UnitsNet.Length.FromMeters(0),
        EccentricityEz = UnitsNet.Length.FromMeters(0),
        Value2 = UnitsNet.ForcePerLength.FromKilogramsForcePerMeter(2),
      };

      // Value2 is set only for the trapezoidal action and is left unset for the uniform
      // one.
      return new[] {action1, action2};
    }
  }
}
