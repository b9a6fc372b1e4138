// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infrastructure.Geometry.Curves
{
    /// <summary>
    /// A circular arc from a begin point through an intermediate point to an end point. Three
    /// points on one line give the straight pieces through them.
    /// </summary>
    public sealed class CircularArc : Curve
    {
        private readonly Curve shape;

        public CircularArc(IEnumerable<Point> points)
        {
            var array = points.ToArray();
            if (array.Length < 3)
            {
                throw new ArgumentException("An arc needs a begin, an intermediate and an end point.", nameof(points));
            }

            Intermediate = array[1];
            shape = (Curve)CircleSegment.ThroughThreePoints(array[0], array[1], array[2], false)
                ?? new Line(new[] { array[0], array[1], array[2] });
        }

        /// <summary>
        /// The point between begin and end that the arc passes through.
        /// </summary>
        public Point Intermediate { get; }

        public override double Length() => shape.Length();

        internal override Point PointAt(double t) => shape.PointAt(t);

        internal override Vector TangentAt(double t) => shape.TangentAt(t);

        internal override IReadOnlyList<double> DefiningPositions() => shape is CircleSegment segment
            ? new[] { 0d, segment.PositionOf(Intermediate), 1d }
            : shape.DefiningPositions();

        internal override double MaxApproximationStep => shape.MaxApproximationStep;

        internal override Curve Part(double from, double to) => shape.Part(from, to);

        internal override Vector VectorArea() => shape.VectorArea();
    }
}
