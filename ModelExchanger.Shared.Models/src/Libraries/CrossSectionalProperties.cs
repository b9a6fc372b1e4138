/*
 * Holds seven optional UnitsNet quantities for a cross-section and gives them value equality. Two
 * instances are equal when each property is missing on both sides or present on both and within a
 * fixed absolute tolerance. The hash depends only on which properties are present, so it stays
 * consistent with that tolerant comparison.
 */
using System;
using UnitsNet;

namespace ModelExchanger.Shared.Models.Libraries
{
    public sealed class CrossSectionalProperties : IEquatable<CrossSectionalProperties>
    {
        /// <summary>
        /// Absolute allowance used for every property, counted in the unit of this instance's
        /// value, so the same number is a far looser bound in m² than in mm².
        /// </summary>
        private const double Tolerance = 1e-05;

        #region CrossSectionalProperties
        public Area? A { get; set; }

        public AreaMomentOfInertia? Iy { get; set; }

        public AreaMomentOfInertia? Iz { get; set; }

        public AreaMomentOfInertia? It { get; set; }

        public WarpingMomentOfInertia? Iw { get; set; }

        public Volume? Wply { get; set; }

        public Volume? Wplz { get; set; }
        #endregion CrossSectionalProperties


        public bool Equals(CrossSectionalProperties other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // A property that is set on one side and null on the other makes the whole result
            // false. With A of 2.00000 m² against 2.000008 m² the difference 8e-06 is within 1e-05
            // and passes, while 2.00002 m² fails.
            return (((A == null && other.A == null) || (A.HasValue && other.A.HasValue && A.Value.Equals(other.A.Value, Tolerance, ComparisonType.Absolute))) &&
                    ((Iy == null && other.Iy == null) || (Iy.HasValue && other.Iy.HasValue && Iy.Value.Equals(other.Iy.Value, Tolerance, ComparisonType.Absolute))) &&
                    ((Iz == null && other.Iz == null) || (Iz.HasValue && other.Iz.HasValue && Iz.Value.Equals(other.Iz.Value, Tolerance, ComparisonType.Absolute))) &&
                    ((It == null && other.It == null) || (It.HasValue && other.It.HasValue && It.Value.Equals(other.It.Value, Tolerance, ComparisonType.Absolute))) &&
                    ((Iw == null && other.Iw == null) || (Iw.HasValue && other.Iw.HasValue && Iw.Value.Equals(other.Iw.Value, Tolerance, ComparisonType.Absolute))) &&
                    ((Wply == null && other.Wply == null) || (Wply.HasValue && other.Wply.HasValue && Wply.Value.Equals(other.Wply.Value, Tolerance, ComparisonType.Absolute))) &&
                    ((Wplz == null && other.Wplz == null) || (Wplz.HasValue && other.Wplz.HasValue && Wplz.Value.Equals(other.Wplz.Value, Tolerance, ComparisonType.Absolute))));
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Because the class is sealed, this rejects every object that is not a
            // CrossSectionalProperties before the cast below.
            if (obj.GetType() != GetType())
                return false;

            return Equals((CrossSectionalProperties)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Each missing property adds a fixed constant for its position (0 to 6), so a gap
                // in one property hashes differently from a gap in another. A present property adds 7
                // rather than its own hash, so values that are equal within Tolerance hash alike.
                var hashCode = (A != null ? 7 : 0);
                hashCode = (hashCode * 397) ^ (Iy != null ? 7 : 1);
                hashCode = (hashCode * 397) ^ (Iz != null ? 7 : 2);
                hashCode = (hashCode * 397) ^ (It != null ? 7 : 3);
                hashCode = (hashCode * 397) ^ (Iw != null ? 7 : 4);
                hashCode = (hashCode * 397) ^ (Wply != null ? 7 : 5);
                hashCode = (hashCode * 397) ^ (Wplz != null ? 7 : 6);
                // Instances that Equals accepts always have the same set of present properties, so
                // they always reach this same value.
                return hashCode;
            }
        }

    }
}
