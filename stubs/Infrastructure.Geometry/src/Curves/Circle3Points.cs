// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infrastructure.Geometry.Curves
{
    /// <summary>
    /// The whole circle through three points, starting at the first and running through the
    /// second and third. Three points on one line give the closed straight pieces through them.
    /// </summary>
    public sealed class Circle3Points : Curve
    {
        private readonly Curve shape;
        private readonly Point second;
        private readonly Point third;

        public Circle3Points(IEnumerable<Point> points)
        {
            var array = points.ToArray();
            if (array.Length < 3)
            {
                throw new ArgumentException("A circle needs three points.", nameof(points));
            }

            second = array[1];
            third = array[2];
            shape = (Curve)CircleSegment.ThroughThreePoints(array[0], array[1], array[2], true)
                ?? new Line(new[] { array[0], array[1], array[2], array[0] });
        }

        public override double Length() => shape.Length();

        internal override Point PointAt(double t) => shape.PointAt(t);

        internal override Vector TangentAt(double t) => shape.TangentAt(t);

        internal override IReadOnlyList<double> DefiningPositions() => shape is CircleSegment segment
            ? new[] { 0d, segment.PositionOf(second), segment.PositionOf(third), 1d }
            : shape.DefiningPositions();

        internal override double MaxApproximationStep => shape.MaxApproximationStep;

        internal override Curve Part(double from, double to) => shape.Part(from, to);

        internal override Vector VectorArea() => shape.VectorArea();
    }
}
