/*
 * Builds five example line loads of -3 kN/m in local Y on edges of surface S8 under load case LC2.
 * The load case, surface and edges are looked up by name with Single, which throws unless exactly
 * one object of that type has the name. LFS1 to LFS3 go through the private helper, which picks
 * the edge by index and fills only the start/end pair that fits the coordinate definition. LFS4
 * and LFS5 are built inline, give the edge as an object, and also set a trapezoidal distribution
 * with a zero Value2.
 */
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;

namespace ModelExchanger.AnalysisDataModel.Example.Loads
{
  /// <summary>
  /// Supplies its actions to BaseExample by overriding CreateAnalysisObjects.
  /// </summary>
  public sealed class StructuralCurveActionOnEdgeExample : BaseExample<StructuralCurveAction<CurveStructuralReferenceOnEdge>>
  {
    protected override IReadOnlyCollection<StructuralCurveAction<CurveStructuralReferenceOnEdge>> CreateAnalysisObjects(AnalysisModel model)
    {
      // All later lookups and actions share this one load case and surface, so each must already
      // be in the model passed in.
      var loadCase = model.OfType<StructuralLoadCase>().Single(x => x.Name == "LC2");
      var surface = model.OfType<StructuralSurfaceMember>().Single(x => x.Name == "S8");
      // These edge objects are used only by LFS4 and LFS5, which reference the edge directly
      // instead of by index.
      var edge1 = model.OfType<StructuralCurveEdge>().Single(x => x.Name == "ES1");
      var edge2 = model.OfType<StructuralCurveEdge>().Single(x => x.Name == "ES2");

      // LFS1 and LFS2 cover their whole edges as ratios from 0 to 1. LFS3 uses absolute meters
      // from 0 to 2.5 on edge index 2.
      return new[]
      {
        CreateStructuralCurveActionOnEdge("LFS1", loadCase, surface, 3, CoordinateDefinition.Relative, 0d, 1d),
        CreateStructuralCurveActionOnEdge("LFS2", loadCase, surface, 1, CoordinateDefinition.Relative, 0, 1),
        CreateStructuralCurveActionOnEdge("LFS3", loadCase, surface, 2, CoordinateDefinition.Absolute, 0 , 2.5),
        new StructuralCurveAction<CurveStructuralReferenceOnEdge>(System.Guid.NewGuid(), "LFS4",CurveForceAction.Edge,
          UnitsNet.ForcePerLength.FromKilonewtonsPerMeter(-3), loadCase, new CurveStructuralReferenceOnEdge(surface, edge1))
          {
            Direction = ActionDirection.Y,
            CoordinateSystem = CoordinateSystem.Local,
            CoordinateDefinition = CoordinateDefinition.Absolute,
            StartPointRelative = null,
            EndPointRelative = null,
            StartPointAbsolute = UnitsNet.Length.Zero,
            EndPointAbsolute = UnitsNet.Length.FromMeters(2.5),
            Value2 = UnitsNet.ForcePerLength.Zero,
            Distribution = CurveDistribution.Trapezoidal,
          },
        new StructuralCurveAction<CurveStructuralReferenceOnEdge>(System.Guid.NewGuid(), "LFS5",CurveForceAction.Edge,
          UnitsNet.ForcePerLength.FromKilonewtonsPerMeter(-3), loadCase, new CurveStructuralReferenceOnEdge(surface, edge2))
          {
            Direction = ActionDirection.Y,
            CoordinateSystem = CoordinateSystem.Local,
            CoordinateDefinition = CoordinateDefinition.Absolute,
            StartPointRelative = null,
            EndPointRelative = null,
            StartPointAbsolute = UnitsNet.Length.Zero,
            EndPointAbsolute = UnitsNet.Length.FromMeters(2.5),
            Value2 = UnitsNet.ForcePerLength.Zero,
            Distribution = CurveDistribution.Trapezoidal,
          }
      };
    }

    /// <summary>
    /// The meaning of from and to depends on coordinateDefinition: they are ratios when it is
    /// Relative and meters when it is Absolute. For example, LFS3 with Absolute, 0 and 2.5 ends up
    /// with StartPointAbsolute 0 m, EndPointAbsolute 2.5 m and both relative points null.
    /// </summary>
    private StructuralCurveAction<CurveStructuralReferenceOnEdge> CreateStructuralCurveActionOnEdge(string name, StructuralLoadCase loadCase, StructuralSurfaceMember surface, int edgeIndex, CoordinateDefinition coordinateDefinition, double from, double to)
    {
      // Distribution and Value2 are not set here, unlike in LFS4 and LFS5.
      var action =
        new StructuralCurveAction<CurveStructuralReferenceOnEdge>(System.Guid.NewGuid(), name, CurveForceAction.Edge,
        UnitsNet.ForcePerLength.FromKilonewtonsPerMeter(-3), loadCase, new CurveStructuralReferenceOnEdge(surface, edgeIndex))
      {
        Direction = ActionDirection.Y,
        CoordinateDefinition = coordinateDefinition,
        CoordinateSystem = CoordinateSystem.Local
      };

      // The nullable casts give both branches of the conditional one type. Any definition other
      // than Relative leaves the relative point null.
      action.StartPointRelative = coordinateDefinition != CoordinateDefinition.Relative ? null : (double?)from;
      // Only Absolute fills the absolute point, so exactly one of the two start fields is set for
      // Relative or Absolute.
      action.StartPointAbsolute = coordinateDefinition != CoordinateDefinition.Absolute ? null: (UnitsNet.Length?)UnitsNet.Length.FromMeters(from);

      // The end points follow the same rule as the start points, so start and end always use the
      // same definition.
      action.EndPointRelative = coordinateDefinition != CoordinateDefinition.Relative ? null : (double?)to;
      action.EndPointAbsolute = coordinateDefinition != CoordinateDefinition.Absolute ? null : (UnitsNet.Length?)UnitsNet.Length.FromMeters(to);

      return action;
    }
  }
}
