// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
using System.Collections.Generic;

namespace Infrastructure.Geometry.Curves
{
    /// <summary>
    /// Straight pieces through a sequence of points; the same as a <see cref="Line"/> through
    /// more than two points.
    /// </summary>
    public sealed class Polyline : Line
    {
        public Polyline(IEnumerable<Point> points)
            : base(points)
        {
        }
    }
}
