using System;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.Subtypes;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Example.Loads
{
    /// <summary>
    /// Adds a free line force of -2 kN/m in load case LC2 along two chained straight segments in
    /// the Z = 0 plane: (0,0,0) to (5,12,0), then (5,12,0) to (4,1,0).
    /// </summary>
    public sealed class StructuralCurveActionFreeExample : BaseExample<StructuralCurveActionFree>
    {
        protected override IReadOnlyCollection<StructuralCurveActionFree> CreateAnalysisObjects(AnalysisModel model)
        {
            // Single throws unless exactly one load case is named LC2.
            StructuralLoadCase loadCase = model.OfType<StructuralLoadCase>().Single(x => x.Name == "LC2");

            return new[]
            {
                new StructuralCurveActionFree(Guid.NewGuid(), "LFF1", loadCase, new[]
                {
                    CreateLineCurve(1, (0, 0, 0), (5, 12, 0)),
                    CreateLineCurve(2, (5, 12, 0), (4, 1, 0)),
                }, ForcePerLength.FromKilonewtonsPerMeter(-2))
                {
                    Direction = ActionDirection.Z,
                    CoordinateSystem = CoordinateSystem.Global,
                    Location = Location.Length,
                    Validity = Validity.Both
                }
            };
        }

        /// <summary>
        /// Builds a two-point straight segment whose point names come from the curve number, so
        /// curve 2 yields "C2_Start" and "C2_End"; all values are in meters.
        /// </summary>
        private Curve<Coordinate> CreateLineCurve(int curve, (double x, double y, double z) start, (double x, double y, double z) end)
        {
            return new Curve<Coordinate>(CurveGeometricalShape.Line, new[]
            {
                new Coordinate($"C{curve}_Start", Length.FromMeters(start.x), Length.FromMeters(start.y), Length.FromMeters(start.z)),
                new Coordinate($"C{curve}_End", Length.FromMeters(end.x), Length.FromMeters(end.y), Length.FromMeters(end.z)),
            });
        }
    }
}
