// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infrastructure.Geometry.Curves
{
    /// <summary>
    /// The whole circle given by its centre (first point) and a point on it (second point), where
    /// it starts. It lies in the plane through the radius nearest to horizontal.
    /// </summary>
    public sealed class CircleCenterPoint : Curve
    {
        private readonly CircleSegment shape;

        public CircleCenterPoint(IEnumerable<Point> points)
        {
            var array = points.ToArray();
            if (array.Length < 2)
            {
                throw new ArgumentException("A circle needs its centre and a point on it.", nameof(points));
            }

            shape = CircleSegment.AroundCenter(array[0], array[1]);
        }

        public override double Length() => shape.Length();

        internal override Point PointAt(double t) => shape.PointAt(t);

        internal override Vector TangentAt(double t) => shape.TangentAt(t);

        internal override IReadOnlyList<double> DefiningPositions() => shape.DefiningPositions();

        internal override double MaxApproximationStep => shape.MaxApproximationStep;

        internal override Curve Part(double from, double to) => shape.Part(from, to);

        internal override Vector VectorArea() => shape.VectorArea();
    }
}
