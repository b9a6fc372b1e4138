// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
using System;
using System.Collections.Generic;
using Infrastructure.Geometry.Core;

namespace Infrastructure.Geometry.Curves
{
    /// <summary>
    /// A piece of a circle (or the whole circle) running anticlockwise about its normal; the
    /// computing part behind the public arc and circle curves.
    /// </summary>
    internal sealed class CircleSegment : Curve
    {
        private readonly Point center;
        private readonly double radius;

        // Unit vectors in the circle's plane: u towards the start point, v a quarter turn further.
        private readonly Vector u;
        private readonly Vector v;

        // The swept angle in radians (2π for a whole circle).
        private readonly double sweep;
        private readonly Point start;
        private readonly Point end;

        private CircleSegment(Point center, Vector radial, Vector normal, double sweep, Point start, Point end)
        {
            this.center = center;
            radius = radial.Magnitude;
            u = radial.Normalized();
            v = (normal.Normalized() * u).Normalized();
            this.sweep = sweep;
            this.start = start;
            this.end = end;
        }

        /// <summary>
        /// The arc from <paramref name="a"/> through <paramref name="b"/> to <paramref name="c"/>, or
        /// with <paramref name="wholeCircle"/> the circle through them starting at
        /// <paramref name="a"/>; null when the points lie on one line.
        /// </summary>
        internal static CircleSegment ThroughThreePoints(Point a, Point b, Point c, bool wholeCircle)
        {
            var ab = b - a;
            var ac = c - a;
            var normal = ab * ac;
            var normalSquared = normal | normal;
            if (normalSquared < Tolerance.Length * Tolerance.Length)
            {
                return null;
            }

            var offset = Vector.Add(normal * ab * (ac | ac), ac * normal * (ab | ab)) * (1d / (2d * normalSquared));
            var center = a + offset;
            var segment = new CircleSegment(center, a - center, normal, 2d * Math.PI, a, a);
            return wholeCircle ? segment : new CircleSegment(center, a - center, normal, segment.AngleOf(c), a, c);
        }

        /// <summary>
        /// The whole circle about <paramref name="center"/> through <paramref name="onCircle"/>,
        /// starting there. It lies in the plane through the radius that is as near to horizontal as
        /// possible (vertical when the radius is vertical).
        /// </summary>
        internal static CircleSegment AroundCenter(Point center, Point onCircle)
        {
            var radial = onCircle - center;
            var direction = radial.Normalized();
            var up = new Vector(0d, 0d, 1d);
            var normal = Vector.Add(up, direction * -(up | direction));
            if (normal.Magnitude < 0.5)
            {
                var side = new Vector(1d, 0d, 0d);
                normal = Vector.Add(side, direction * -(side | direction));
            }

            return new CircleSegment(center, radial, normal, 2d * Math.PI, onCircle, onCircle);
        }

        /// <summary>
        /// The relative position of a point of the circle on this segment.
        /// </summary>
        internal double PositionOf(Point point) => AngleOf(point) / sweep;

        public override double Length() => radius * sweep;

        internal override Point PointAt(double t)
        {
            if (t <= 0d)
            {
                return start;
            }

            if (t >= 1d)
            {
                return end;
            }

            var angle = sweep * t;
            return center + Vector.Add(u * (radius * Math.Cos(angle)), v * (radius * Math.Sin(angle)));
        }

        internal override Vector TangentAt(double t)
        {
            var angle = sweep * t;
            return Vector.Add(u * -Math.Sin(angle), v * Math.Cos(angle));
        }

        internal override IReadOnlyList<double> DefiningPositions() => new[] { 0d, 1d };

        internal override double MaxApproximationStep => Math.PI / 18d / sweep;

        internal override Curve Part(double from, double to) =>
            new CircularArc(new[] { PointAt(from), PointAt((from + to) / 2d), PointAt(to) });

        internal override Vector VectorArea()
        {
            // Half of c × (end − start) + r²·θ·n, the exact value of the integral for a circle piece.
            var normal = u * v;
            return Vector.Add((Vector)center * (end - start), normal * (radius * radius * sweep)) * 0.5;
        }

        // The anticlockwise angle from the start to a point of the circle, in (0, 2π].
        private double AngleOf(Point point)
        {
            var radial = point - center;
            var angle = Math.Atan2(radial | v, radial | u);
            return angle <= Tolerance.Position ? angle + 2d * Math.PI : angle;
        }
    }
}
