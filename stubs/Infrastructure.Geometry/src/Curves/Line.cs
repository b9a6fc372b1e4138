// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
using System;
using System.Collections.Generic;
using System.Linq;
using Infrastructure.Geometry.Core;

namespace Infrastructure.Geometry.Curves
{
    /// <summary>
    /// Straight pieces through two or more points.
    /// </summary>
    public class Line : Curve
    {
        private readonly Point[] points;

        // Distance in metres from the first point to each point along the pieces.
        private readonly double[] distances;

        public Line(IEnumerable<Point> points)
        {
            this.points = points.ToArray();
            if (this.points.Length < 2)
            {
                throw new ArgumentException("A line needs at least two points.", nameof(points));
            }

            distances = new double[this.points.Length];
            for (var i = 1; i < this.points.Length; i++)
            {
                distances[i] = distances[i - 1] + (this.points[i] - this.points[i - 1]).Magnitude;
            }
        }

        public Line(Point begin, Point end)
            : this(new[] { begin, end })
        {
        }

        private double Total => distances[distances.Length - 1];

        public override double Length() => Total;

        internal override Point PointAt(double t)
        {
            if (t <= 0d || Total < Tolerance.Length)
            {
                return points[0];
            }

            if (t >= 1d)
            {
                return points[points.Length - 1];
            }

            var s = t * Total;
            var i = Segment(s);
            var piece = distances[i + 1] - distances[i];
            var fraction = piece < Tolerance.Length ? 0d : (s - distances[i]) / piece;
            return points[i] + (points[i + 1] - points[i]) * fraction;
        }

        internal override Vector TangentAt(double t)
        {
            // Zero-length pieces have no direction, so the next piece with one is used.
            for (var i = Segment(Math.Max(0d, Math.Min(1d, t)) * Total); i < points.Length - 1; i++)
            {
                var direction = (points[i + 1] - points[i]).Normalized();
                if (direction.Magnitude > 0.5)
                {
                    return direction;
                }
            }

            var overall = (points[points.Length - 1] - points[0]).Normalized();
            return overall.Magnitude > 0.5 ? overall : new Vector(1d, 0d, 0d);
        }

        internal override IReadOnlyList<double> DefiningPositions()
        {
            var count = points.Length;
            return Total < Tolerance.Length
                ? Enumerable.Range(0, count).Select(i => (double)i / (count - 1)).ToArray()
                : distances.Select(d => d / Total).ToArray();
        }

        internal override double MaxApproximationStep => 1d;

        internal override bool KeepsDefiningPositions => true;

        internal override Curve Part(double from, double to)
        {
            var inner = DefiningPositions()
                .Select((position, index) => (position, index))
                .Where(item => item.position > from + Tolerance.Position && item.position < to - Tolerance.Position)
                .Select(item => points[item.index]);
            return new Line(new[] { PointAt(from) }.Concat(inner).Concat(new[] { PointAt(to) }));
        }

        internal override Vector VectorArea()
        {
            var sum = new Vector(0d, 0d, 0d);
            for (var i = 0; i < points.Length - 1; i++)
            {
                sum = Vector.Add(sum, (Vector)points[i] * (Vector)points[i + 1]);
            }

            return sum * 0.5;
        }

        // The index of the piece that holds distance s (the last piece for the end).
        private int Segment(double s)
        {
            for (var i = 0; i < distances.Length - 2; i++)
            {
                if (s < distances[i + 1])
                {
                    return i;
                }
            }

            return distances.Length - 2;
        }
    }
}
