using System.Collections.Generic;
using GarveNor.CodeContracts;

namespace GarveNor.FluentValidation.Validators
{
	/// <summary>
	/// Tells point orientation from the signed area sum of the edges.
	/// </summary>
	public sealed class PolygonValidator : IPolygonValidator
	{
		/// <summary>
		/// Checks whether or not a list of points (edges of a polygon) are clockwise ordered
		/// </summary>
		/// <remarks>
		/// The formula for determining the orientation goes as follows:
		/// sum := sum of ( (x1 - x0) * (y1 + y0) ) over every edge from (x0,y0) to the next point (x1,y1), the last point connecting back to the first
		///
		/// found on the following site: https://en.wikipedia.org/wiki/Curve_orientation
		/// with explanation on https://stackoverflow.com/questions/1165647/how-to-determine-if-a-list-of-polygon-points-are-in-clock-wise-order
		///
		/// </remarks>
		/// <returns>
		/// TRUE if clockwise, FALSE otherwise
		/// </returns>
		public bool IsClockwise(IReadOnlyList<(double x, double y)> points)
		{
			Guard.IsNotNull(points, nameof(points));
			// Fewer than three points do not form a polygon, so they are rejected.
			Guard.HasAtLeastNElements(points, 3, nameof(points));

			double maxSum = CalculateContourSum(points);

			// A positive sum means clockwise with Y pointing up; points in a line or with zero
			// area give false. Example: (0,0),(0,1),(1,1),(1,0) sums to 2, so true.
			return maxSum > 0;
		}

		private double CalculateContourSum(IReadOnlyList<(double X, double Y)> points)
		{
			double contourSum = 0;

			for (int index = 0; index < points.Count; index++)
			{
				// The last point joins back to the first to close the shape.
				int nextPointIndex = (index < points.Count - 1) ? index + 1 : 0;
				contourSum += CalculateEdge(points[index], points[nextPointIndex]);
			}

			return contourSum;
		}

		private double CalculateEdge((double X, double Y) first, (double X, double Y) second)
		{
			return (second.X - first.X) * (second.Y + first.Y);
		}
	}
}
