using System;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape
{
    /// <summary>
    /// A point in the plane of a cross-section.
    /// </summary>
    public sealed class Point2D : IEquatable<Point2D>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Point2D"/> class.
        /// </summary>
        /// <param name="coordinateX">The x coordinate.</param>
        /// <param name="coordinateY">The y coordinate.</param>
        public Point2D(Length coordinateX, Length coordinateY)
        {
            CoordinateX = coordinateX;
            CoordinateY = coordinateY;
        }

        /// <summary>
        /// Gets the x coordinate.
        /// </summary>
        public Length CoordinateX { get; }

        /// <summary>
        /// Gets the y coordinate.
        /// </summary>
        public Length CoordinateY { get; }

        public override string ToString() => CoordinateX + ";" + CoordinateY;

        /// <summary>
        /// Both coordinates match within an absolute 1e-05 in this point's units.
        /// </summary>
        public bool Equals(Point2D other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return CoordinateX.Equals(other.CoordinateX, 1e-05, ComparisonType.Absolute)
                   && CoordinateY.Equals(other.CoordinateY, 1e-05, ComparisonType.Absolute);
        }

        public override bool Equals(object obj)
        {
            return obj is Point2D other && Equals(other);
        }

        /// <summary>
        /// Equality has a tolerance, so no coordinate takes part in the hash.
        /// </summary>
        public override int GetHashCode()
        {
            return typeof(Point2D).GetHashCode();
        }
    }
}
