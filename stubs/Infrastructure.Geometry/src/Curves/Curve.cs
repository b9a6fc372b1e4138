// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
using System;
using System.Collections.Generic;
using Infrastructure.Geometry.Core;
using Infrastructure.Geometry.Enums;

namespace Infrastructure.Geometry.Curves
{
    /// <summary>
    /// A curve in space. Positions along it are relative: 0 at the begin, 1 at the end, in
    /// proportion to the length.
    /// </summary>
    public abstract class Curve
    {
        public Point Begin => PointAt(0d);

        public Point End => PointAt(1d);

        /// <summary>
        /// The length in metres.
        /// </summary>
        public abstract double Length();

        public Point GetPointOnPosition(double position) => PointAt(Clamp(position));

        /// <summary>
        /// Relative positions about <paramref name="distance"/> metres apart, laid out as
        /// <paramref name="positionControl"/> says.
        /// </summary>
        public IEnumerable<double> GetPositions(double distance, PositionControl positionControl = PositionControl.Middle)
        {
            if (distance <= 0d)
            {
                throw new ArgumentOutOfRangeException(nameof(distance), distance, "The distance must be positive.");
            }

            var length = Length();
            if (length < Tolerance.Length)
            {
                return new[] { 0d };
            }

            var step = distance / length;
            var positions = new List<double>();
            switch (positionControl)
            {
                case PositionControl.Begin:
                case PositionControl.BeginAndEnd:
                    for (var i = 0; i * step <= 1d + Tolerance.Position; i++)
                    {
                        positions.Add(Math.Min(1d, i * step));
                    }

                    if (positionControl == PositionControl.BeginAndEnd && positions[positions.Count - 1] < 1d - Tolerance.Position)
                    {
                        positions.Add(1d);
                    }

                    break;
                case PositionControl.Middle:
                    var count = Math.Max(1, (int)Math.Floor(1d / step + Tolerance.Position));
                    var first = (1d - (count - 1) * step) / 2d;
                    for (var i = 0; i < count; i++)
                    {
                        positions.Add(first + i * step);
                    }

                    break;
                case PositionControl.Elastic:
                    var intervals = Math.Max(1, (int)Math.Round(1d / step));
                    for (var i = 0; i <= intervals; i++)
                    {
                        positions.Add((double)i / intervals);
                    }

                    break;
                case PositionControl.Exact:
                case PositionControl.ControlOnPoints:
                    positions.AddRange(Subdivide(DefiningPositions(), step));
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(positionControl), positionControl, null);
            }

            return positions;
        }

        /// <summary>
        /// Relative positions whose points, joined by straight pieces, follow the curve closely. A
        /// line keeps its corners; with <see cref="PositionControl.Exact"/> every curve keeps its
        /// defining points, otherwise arcs are split evenly from begin to end.
        /// </summary>
        public IEnumerable<double> GetPositionsByApproximation(PositionControl positionControl)
        {
            var anchors = positionControl == PositionControl.Exact || KeepsDefiningPositions
                ? DefiningPositions()
                : new[] { 0d, 1d };
            return Subdivide(anchors, MaxApproximationStep);
        }

        /// <summary>
        /// The local frame at a relative position: x along the curve, y and z as the adjustment
        /// says (the default frame when it is null).
        /// </summary>
        public CoordinateSystem GetCoordinateSystemOnRelativePosition(double position, CoordinateSystemAdjustment adjustment = null)
        {
            var t = Clamp(position);
            return new CoordinateSystem(PointAt(t)).ChangeOrientation(TangentAt(t), adjustment);
        }

        /// <summary>
        /// The piece between two relative positions, measured from the begin or from the end.
        /// </summary>
        public Curve GetRelativePart(double start, double end, Origin origin)
        {
            if (origin == Origin.End)
            {
                start = 1d - start;
                end = 1d - end;
            }

            return Part(Clamp(Math.Min(start, end)), Clamp(Math.Max(start, end)));
        }

        /// <summary>
        /// The piece between two distances in metres, measured from the begin or from the end.
        /// </summary>
        public Curve GetAbsolutePart(double start, double end, Origin origin)
        {
            var length = Length();
            return length < Tolerance.Length ? this : GetRelativePart(start / length, end / length, origin);
        }

        /// <summary>
        /// The point at relative position <paramref name="t"/> (0 to 1).
        /// </summary>
        internal abstract Point PointAt(double t);

        /// <summary>
        /// The unit direction of travel at relative position <paramref name="t"/>.
        /// </summary>
        internal abstract Vector TangentAt(double t);

        /// <summary>
        /// The relative positions of the points the curve was defined by, from 0 to 1.
        /// </summary>
        internal abstract IReadOnlyList<double> DefiningPositions();

        /// <summary>
        /// The largest relative step at which straight pieces still follow the curve closely.
        /// </summary>
        internal abstract double MaxApproximationStep { get; }

        /// <summary>
        /// Whether an approximation must keep the defining points whatever the position control.
        /// </summary>
        internal virtual bool KeepsDefiningPositions => false;

        /// <summary>
        /// The piece between two relative positions, from &lt;= to.
        /// </summary>
        internal abstract Curve Part(double from, double to);

        /// <summary>
        /// Half the integral of p × dp along the curve (its share of a loop's vector area).
        /// </summary>
        internal abstract Vector VectorArea();

        private static double Clamp(double position) => Math.Max(0d, Math.Min(1d, position));

        private static IEnumerable<double> Subdivide(IReadOnlyList<double> anchors, double maxStep)
        {
            var positions = new List<double> { anchors[0] };
            for (var i = 1; i < anchors.Count; i++)
            {
                var from = anchors[i - 1];
                var to = anchors[i];
                var pieces = Math.Max(1, (int)Math.Ceiling((to - from) / maxStep - Tolerance.Position));
                for (var k = 1; k <= pieces; k++)
                {
                    positions.Add(k == pieces ? to : from + (to - from) * k / pieces);
                }
            }

            return positions;
        }
    }
}
