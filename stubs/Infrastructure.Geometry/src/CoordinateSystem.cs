// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
using System;
using Infrastructure.Geometry.Enums;

namespace Infrastructure.Geometry
{
    /// <summary>
    /// A right-handed frame: an origin and three unit axes.
    /// </summary>
    public sealed class CoordinateSystem
    {
        private static readonly Vector GlobalX = new Vector(1d, 0d, 0d);
        private static readonly Vector GlobalY = new Vector(0d, 1d, 0d);
        private static readonly Vector GlobalZ = new Vector(0d, 0d, 1d);

        /// <summary>
        /// A frame at <paramref name="origin"/> with the global axes.
        /// </summary>
        public CoordinateSystem(Point origin)
            : this(origin, GlobalX, GlobalY, GlobalZ)
        {
        }

        /// <summary>
        /// A frame at <paramref name="origin"/> whose x axis points along <paramref name="x"/>. The y
        /// axis is horizontal (global Z cross x), so z points as far up as it can; for a vertical x
        /// the y axis is the global Y.
        /// </summary>
        public CoordinateSystem(Point origin, Vector x)
        {
            var xAxis = x.Normalized();
            if (xAxis.Magnitude < 0.5)
            {
                xAxis = GlobalX;
            }

            var yAxis = (GlobalZ * xAxis).Normalized();
            if (yAxis.Magnitude < 0.5)
            {
                yAxis = GlobalY;
            }

            Origin = origin;
            X = xAxis;
            Y = yAxis;
            Z = xAxis * yAxis;
        }

        /// <summary>
        /// A frame at <paramref name="origin"/> with the given axes, scaled to unit length.
        /// </summary>
        public CoordinateSystem(Point origin, Vector x, Vector y, Vector z)
        {
            Origin = origin;
            X = x.Normalized();
            Y = y.Normalized();
            Z = z.Normalized();
        }

        public Point Origin { get; }

        public Vector X { get; }

        public Vector Y { get; }

        public Vector Z { get; }

        /// <summary>
        /// The global point at the local coordinates <paramref name="local"/>.
        /// </summary>
        public Point Transform(Vector local)
        {
            var offset = Vector.Add(Vector.Add(X * local.x, Y * local.y), Z * local.z);
            return Origin + offset;
        }

        /// <summary>
        /// The same axes at another origin.
        /// </summary>
        public CoordinateSystem ChangeOrigin(Point origin) => new CoordinateSystem(origin, X, Y, Z);

        /// <summary>
        /// The axes turned one step round: the new x, y and z are the old y, z and x.
        /// </summary>
        public CoordinateSystem SwapXYZ() => new CoordinateSystem(Origin, Y, Z, X);

        /// <summary>
        /// The axes turned round so that the given axis becomes z.
        /// </summary>
        public CoordinateSystem SetAxisAsZ(Axis axis)
        {
            switch (axis)
            {
                case Axis.X:
                    return SwapXYZ();
                case Axis.Y:
                    return SwapXYZ().SwapXYZ();
                case Axis.Z:
                    return this;
                default:
                    throw new ArgumentOutOfRangeException(nameof(axis), axis, null);
            }
        }

        /// <summary>
        /// A frame at the same origin whose x axis points along <paramref name="x"/>, with y and z
        /// set by the adjustment (the default frame for that x when it is null).
        /// </summary>
        public CoordinateSystem ChangeOrientation(Vector x, CoordinateSystemAdjustment adjustment)
        {
            var frame = new CoordinateSystem(Origin, x);
            if (adjustment == null)
            {
                return frame;
            }

            var reference = adjustment.Vector;
            var perpendicular = Vector.Add(reference, frame.X * -(reference | frame.X)).Normalized();
            switch (adjustment.Type)
            {
                case CoordinateSystemAdjustmentType.Rotated:
                    var angle = adjustment.Rotation.Radians;
                    var cos = Math.Cos(angle);
                    var sin = Math.Sin(angle);
                    return new CoordinateSystem(Origin, frame.X,
                        Vector.Add(frame.Y * cos, frame.Z * sin),
                        Vector.Add(frame.Z * cos, frame.Y * -sin));
                case CoordinateSystemAdjustmentType.Parallel when perpendicular.Magnitude > 0.5:
                    return new CoordinateSystem(Origin, frame.X, perpendicular * frame.X, perpendicular);
                case CoordinateSystemAdjustmentType.Projected when perpendicular.Magnitude > 0.5:
                    return new CoordinateSystem(Origin, frame.X, perpendicular, frame.X * perpendicular);
                case CoordinateSystemAdjustmentType.XOrientation when (reference | frame.X) < 0:
                    return new CoordinateSystem(Origin, frame.X * -1d);
                default:
                    return frame;
            }
        }
    }
}
