/*
 * Immutable 2D point used by the triangulator, compared with a tolerance instead of exact
 * equality.
 */
using System;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry.Triangulator
{
    public sealed class Vertex2D
    {
        public Vertex2D(double coordinateX, double coordinateY)
        {
            CoordinateX = coordinateX;
            CoordinateY = coordinateY;
        }

        public double CoordinateX { get; }
        public double CoordinateY { get; }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (ReferenceEquals(this, null))
            {
                return false;
            }

            if (ReferenceEquals(obj, null))
            {
                return false;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            var point2D = (Vertex2D) obj;
            // Two vertices are equal when both coordinates differ by less than 0.00001; for
            // example, (1.0, 2.0) equals (1.000004, 2.0).
            return Math.Abs(point2D.CoordinateX - this.CoordinateX) < 0.00001 && Math.Abs(point2D.CoordinateY - this.CoordinateY) < 0.00001;
        }

        public override int GetHashCode()
        {
            // Multiplication binds tighter than XOR, so this computes (hash of X rounded to four
            // decimals × 397) XOR hash of Y rounded to four decimals.
            return Math.Round(CoordinateX, 4).GetHashCode() * 397 ^ Math.Round(CoordinateY, 4).GetHashCode();
        }
    }
}
