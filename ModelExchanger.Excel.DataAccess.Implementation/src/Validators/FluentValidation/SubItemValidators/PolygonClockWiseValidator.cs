/*
 * Decides the winding direction of a polygon given as (x, y) pairs in Key and Value, using the sum
 * of (x2 − x1)(y2 + y1) over consecutive edges. The closing edge from the last point back to the
 * first is added only when the ring is not already closed, so a repeated first point is not
 * counted twice. A positive sum counts as clockwise.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators
{
    /// <summary>
    /// Polygon clock wise validator
    /// </summary>
    public sealed class PolygonClockWiseValidator : IPolygonClockWiseValidator
    {
        /// <summary>
        /// Tolerance used to decide whether the first and last points coincide.
        /// </summary>
        private readonly double precision = 1e-6;
        /// <summary>
        /// Determines whether the specified points is clock wise.
        /// </summary>
        /// <param name="points">The points.</param>
        /// <returns></returns>
        public bool IsClockWise(IList<KeyValuePair<double, double>> points)
        {
            points.IsNotNull(nameof(points));
            // Fewer than three points are rejected by the contract before any sum is taken.
            points.HasAtLeastNElements(3, nameof(points), "Minimal valid input are 3 points");

            var sum = CalculateContour(points);

            // Fixed for polygons that are not closed
            sum = FixedUnClosedPolygons(points, sum);

            return sum > 0;
        }

        private static double CalculateContour(IList<KeyValuePair<double, double>> points)
        {
            double sum = 0;
            for (var i = 1; i < points.Count; i++)
            {
                var previous = i - 1;
                // Each edge adds (x2 − x1)(y2 + y1); for the square (0,0), (0,1), (1,1), (1,0) the
                // terms are 0, 2 and 0.
                sum += (points[i].Key - points[previous].Key) * (points[i].Value + points[previous].Value);
            }

            return sum;
        }

        private double FixedUnClosedPolygons(IList<KeyValuePair<double, double>> points, double sum)
        {
            var firstPoint = points.First();
            var lastPoint = points.Last();
            // The ring counts as open if either coordinate of the first and last points differs by
            // more than 1e-6.
            if (System.Math.Abs(firstPoint.Key - lastPoint.Key) > precision || System.Math.Abs(firstPoint.Value - lastPoint.Value) > precision)
            {
                // For the square above, the closing edge from (1,0) to (0,0) adds (0 − 1)(0 + 0) =
                // 0, so the sum stays 2 and the polygon counts as clockwise.
                sum += (firstPoint.Key - lastPoint.Key) * (firstPoint.Value + lastPoint.Value);
            }

            return sum;
        }
    }
}
