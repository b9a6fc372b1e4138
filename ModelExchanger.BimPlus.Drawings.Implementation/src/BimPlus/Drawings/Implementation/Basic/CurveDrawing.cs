/*
 * Turns a curve into a chain of square prisms. The curve is sampled at its exact approximation
 * positions, and each position becomes a point. Each pair of neighbouring points becomes one
 * prism, parameters.Size on both sides, which is added with parameters.Adjustment to the supplied
 * polyeder, and that polyeder is then returned.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using Infrastructure.Geometry.Enums;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Basic;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.BimPlus.Drawings.Implementation.Basic
{
    public sealed class CurveDrawing : IDrawing<CurveDrawingParameters>
    {
        public Polyeder Draw(CurveDrawingParameters parameters)
        {
            parameters.IsNotNull(nameof(parameters));

            var result = parameters.Polyeder;

            var positions = parameters.Curve.GetPositionsByApproximation(PositionControl.Exact).ToArray();

            var points = new List<Point>();
            foreach (var position in positions)
            {
                var point = parameters.Curve.GetPointOnPosition(position);
                points.Add(point);
            }

            for (var i = 0; i < points.Count; i++)
            {
                // The break ends the loop at the last point, so n points give n - 1 prisms; for
                // example, 4 points give 3. Zero or one point adds nothing.
                var nextIndex = i + 1;
                if (nextIndex > positions.Length - 1)
                {
                    break;
                }

                var startPointLine = points[i];
                var endPointLine = points[nextIndex];

                var line = new Line(new[] { startPointLine, endPointLine });

                result.AddThreeDRectangle(line, parameters.Size, parameters.Size, parameters.Adjustment);
            }

            return result;
        }
    }
}
