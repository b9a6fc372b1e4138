/*
 * Decides polygon winding by summing (x2-x1)(y2+y1) over each edge, adding the closing edge only
 * for unclosed input, and calls a positive total clockwise.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;

namespace ModelExchanger.Excel.Conversion.Implementation.Helpers
{
    public interface IPolygonClockWiseChecker
    {
        bool IsClockWise(List<(double x, double y)> points);
    }

    public sealed class PolygonClockWiseChecker : IPolygonClockWiseChecker
    {
        /// <summary>
        /// Endpoints closer than this in both x and y count as already closed.
        /// </summary>
        readonly double precision = 0.000001;

        public bool IsClockWise(List<(double x, double y)> points)
        {
            Guard.IsNotNull(points, nameof(points));
            Guard.HasAtLeastNElements(points, 3, nameof(points), "Minimal valid input are 3 points");

            var sum = CalculateContour(points);
            sum = FixedNonClosedPolygons(points, sum);

            // Collinear points sum to zero, giving false. For (0,0),(0,1),(1,1),(1,0): 0+2+0,
            // closing edge 0, total 2, so clockwise.
            return sum > 0;
        }

        double CalculateContour(IList<(double x, double y)> points)
        {
            double sum = 0;
            for (int i = 1; i < points.Count; i++)
            {
                int j = i - 1;
                sum += (points[i].x - points[j].x) * (points[i].y + points[j].y);
            }

            return sum;
        }

        double FixedNonClosedPolygons(IList<(double x, double y)> points, double sum)
        {
            var beginPoint = points.First();
            var lastPoint = points.Last();

            // Matching ends mean the last edge already returns to the start.
            if (System.Math.Abs(beginPoint.x - lastPoint.x) > precision || System.Math.Abs(beginPoint.y - lastPoint.y) > precision)
            {
                sum += (beginPoint.x - lastPoint.x) * (beginPoint.y + lastPoint.y);
            }

            return sum;
        }
    }
}
