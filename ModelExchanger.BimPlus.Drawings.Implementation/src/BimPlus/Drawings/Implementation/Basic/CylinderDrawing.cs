/*
 * Turns a curve into a chain of cylinders. The curve is sampled at its exact approximation
 * positions, and each pair of neighbouring sampled points becomes one cylinder with half of
 * parameters.Diameter as its radius. Each cylinder is added to the supplied polyeder, which is
 * then returned.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using Infrastructure.Geometry.Enums;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Basic;

namespace ModelExchanger.BimPlus.Drawings.Implementation.Basic
{
    public class CylinderDrawing : IDrawing<CylinderDrawingParameters>
    {
        public Polyeder Draw(CylinderDrawingParameters parameters)
        {
            parameters.IsNotNull(nameof(parameters));

            var result = parameters.Polyeder;
            var radius = parameters.Diameter / 2;

            var positions = parameters.Curve.GetPositionsByApproximation(PositionControl.Exact).ToArray();

            var points = new List<Point>();
            foreach (var position in positions)
            {
                var point = parameters.Curve.GetPointOnPosition(position);
                points.Add(point);
            }

            for (var i = 0; i < points.Count; i++)
            {
                // n sampled points yield n - 1 cylinders, and fewer than two points add none.
                var nextIndex = i + 1;
                if (nextIndex > positions.Length - 1)
                {
                    break;
                }

                var startPointLine = points[i];
                var endPointLine = points[nextIndex];

                var line = new Line(new[] { startPointLine, endPointLine });
                // The end systems are taken at relative positions 0 and 1 of the segment line.
                // They pass through SwapXYZ before AddThreeDCylinder receives them as the two ends
                // of the cylinder.
                var cs0 = line.GetCoordinateSystemOnRelativePosition(0, null).SwapXYZ();
                var cs1 = line.GetCoordinateSystemOnRelativePosition(1, null).SwapXYZ();

                result.AddThreeDCylinder(cs0, cs1, radius);
            }

            return result;
        }
    }
}
