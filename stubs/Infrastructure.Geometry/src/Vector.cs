// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
using System;
using UnitsNet;

namespace Infrastructure.Geometry
{
    /// <summary>
    /// A vector in space. Components are kept in metres.
    /// </summary>
    public readonly struct Vector
    {
        internal readonly double x;
        internal readonly double y;
        internal readonly double z;

        /// <summary>
        /// Initializes a new vector from three components in metres.
        /// </summary>
        public Vector(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Initializes a new vector from three lengths.
        /// </summary>
        public Vector(Length x, Length y, Length z)
            : this(x.Meters, y.Meters, z.Meters)
        {
        }

        public Length X => Length.FromMeters(x);

        public Length Y => Length.FromMeters(y);

        public Length Z => Length.FromMeters(z);

        /// <summary>
        /// The length of the vector in metres.
        /// </summary>
        public double Magnitude => Math.Sqrt(x * x + y * y + z * z);

        public static Vector operator -(Vector left, Vector right) => new Vector(left.x - right.x, left.y - right.y, left.z - right.z);

        /// <summary>
        /// The cross product.
        /// </summary>
        public static Vector operator *(Vector left, Vector right) => new Vector(
            left.y * right.z - left.z * right.y,
            left.z * right.x - left.x * right.z,
            left.x * right.y - left.y * right.x);

        /// <summary>
        /// The vector scaled by a factor.
        /// </summary>
        public static Vector operator *(Vector vector, double factor) => new Vector(vector.x * factor, vector.y * factor, vector.z * factor);

        /// <summary>
        /// The dot product.
        /// </summary>
        public static double operator |(Vector left, Vector right) => left.x * right.x + left.y * right.y + left.z * right.z;

        internal static Vector Add(Vector left, Vector right) => new Vector(left.x + right.x, left.y + right.y, left.z + right.z);

        /// <summary>
        /// The vector of length one in the same direction, or the zero vector if this one is zero.
        /// </summary>
        internal Vector Normalized()
        {
            var magnitude = Magnitude;
            return magnitude < Core.Tolerance.Length ? new Vector(0d, 0d, 0d) : this * (1d / magnitude);
        }
    }
}
