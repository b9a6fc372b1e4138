/*
 * Draws a rib member. Each curve is first drawn as a beam at BeamThickness through the injected
 * curve drawing. The curve is then sampled into points, and each pair of neighbouring points gets
 * a thinner flange on both sides. AddWiderPart builds a flange by placing a rectangle at each end
 * of a straight piece and joining the two rectangles into faces. All geometry from all curves goes
 * into one polyeder.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using Infrastructure.Geometry.Enums;
using ModelExchanger.BimPlus.Drawings.Contracts;
using static GarveNor.CodeContracts.Guard;
using ModelExchanger.BimPlus.Drawings.Contracts.Basic;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;
using UnitsNet.Units;

namespace ModelExchanger.BimPlus.Drawings.Implementation.StructuralElements
{
    public sealed class StructuralCurveMemberRibDrawing : IDrawing<StructuralCurveMemberRibDrawingParameters>
    {
        private readonly IDrawing<CurveDrawingParameters> _curveDrawing;
        private readonly IGlobalDrawingParameters _globalDrawingParameters;

        public StructuralCurveMemberRibDrawing(IGlobalDrawingParameters globalDrawingParameters, IDrawing<CurveDrawingParameters> curveDrawing)
        {
            _globalDrawingParameters = Guard.IsNotNull(globalDrawingParameters, nameof(globalDrawingParameters));
            _curveDrawing = Guard.IsNotNull(curveDrawing, nameof(curveDrawing));
        }

        public Polyeder Draw(StructuralCurveMemberRibDrawingParameters parameters)
        {
            parameters.IsNotNull(nameof(parameters));
            Polyeder result = new Polyeder(parameters.Color);
            // Flange height: 0.03 m − 10 mm = 0.02 m with the default sizes.
            var thin = _globalDrawingParameters.BeamThickness - _globalDrawingParameters.RibHeightDifference;
            foreach (var curve in parameters.Curves)
            {
                var curveDrawingParameters = new CurveDrawingParameters(result, curve,
                    parameters.CoordinateSystemAdjustment, _globalDrawingParameters.BeamThickness);
                _curveDrawing.Draw(curveDrawingParameters);
                // Points come from positions found by approximation. Each pair of neighbouring
                // points forms one straight piece of the flange.
                var positions = curve.GetPositionsByApproximation(PositionControl.Middle).ToArray();
                List<Point> points = new List<Point>();
                foreach (double pos in positions)
                {
                    var p = curve.GetPointOnPosition(pos);
                    points.Add(p);
                }

                for (int pos = 0; pos < points.Count; pos++)
                {
                    int next = pos + 1;
                    // The points list has one entry per position, so this stops after the last
                    // pair. For example, 5 points give 4 pieces, and 0 or 1 point gives none.
                    if (next > positions.Length - 1)
                    {
                        break;
                    }

                    Point begin = points[pos];
                    Point end = points[next];
                    var line = new Line((IEnumerable<Point>)new[] { begin, end });

                    AddWiderPart(result, line, thin, parameters.WidthLeft, parameters.CoordinateSystemAdjustment);
                    // Negating WidthRight puts the right flange on the opposite side of the line
                    // from the left one.
                    AddWiderPart(result, line, thin, -parameters.WidthRight, parameters.CoordinateSystemAdjustment);
                }
            }

            return result;
        }

        /// <summary>
        /// The rectangle at each end is shifted sideways by half the width in local Y, so the
        /// flange starts at the line and reaches out by the full width. For example, width 0.4 m
        /// shifts the origin 0.2 m and gives a rectangle with half sizes 0.01 m (for 0.02 m height)
        /// and 0.2 m. A negative width mirrors this to the other side.
        /// </summary>
        private void AddWiderPart(Polyeder result, Line line, UnitsNet.Length height, UnitsNet.Length width,
            CoordinateSystemAdjustment adjustment)
        {
            var directionCs = line.GetCoordinateSystemOnRelativePosition(0, adjustment);
            var origin = directionCs.Transform(new Vector(UnitsNet.Length.Zero, width / 2, UnitsNet.Length.Zero));
            directionCs = directionCs.ChangeOrigin(origin).SwapXYZ();
            var begin = result.AddOneDRectangle(directionCs, height / 2, width / 2);
            directionCs = line.GetCoordinateSystemOnRelativePosition(1, adjustment);
            origin = directionCs.Transform(new Vector(UnitsNet.Length.Zero, width / 2, UnitsNet.Length.Zero));
            directionCs = directionCs.ChangeOrigin(origin).SwapXYZ();
            var end = result.AddOneDRectangle(directionCs, height / 2, width / 2);
            // The begin vertices come first and the end vertices follow, and faces are built from
            // this combined order.
            result.AddThreeDRectangleFaces(begin.Item1.Concat(end.Item1).ToArray());
        }
    }
}
