// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
using System;
using UnitsNet;

namespace Infrastructure.Geometry
{
    /// <summary>
    /// A point in space. Coordinates are kept in metres.
    /// </summary>
    public readonly struct Point : IEquatable<Point>
    {
        internal readonly double x;
        internal readonly double y;
        internal readonly double z;

        /// <summary>
        /// Initializes a new point from three lengths.
        /// </summary>
        public Point(Length x, Length y, Length z)
            : this(x.Meters, y.Meters, z.Meters)
        {
        }

        /// <summary>
        /// Initializes a new point from three coordinates in metres.
        /// </summary>
        public Point(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Length X => Length.FromMeters(x);

        public Length Y => Length.FromMeters(y);

        public Length Z => Length.FromMeters(z);

        /// <summary>
        /// The position vector of the point.
        /// </summary>
        public static explicit operator Vector(Point point) => new Vector(point.x, point.y, point.z);

        /// <summary>
        /// The vector from <paramref name="from"/> to <paramref name="to"/>.
        /// </summary>
        public static Vector operator -(Point to, Point from) => new Vector(to.x - from.x, to.y - from.y, to.z - from.z);

        /// <summary>
        /// The point moved by a vector.
        /// </summary>
        public static Point operator +(Point point, Vector vector) => new Point(point.x + vector.x, point.y + vector.y, point.z + vector.z);

        public bool Equals(Point other) => x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z);

        public override bool Equals(object obj) => obj is Point other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(x, y, z);
    }
}
