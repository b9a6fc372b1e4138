/*
 * Gives tolerant equality and matching hash codes for UnitsNet quantities. When both sides are
 * quantities, they are compared after converting to a common unit. Any other value falls back to
 * default equality and hashing. The sequence comparison applies the same per-item rule position by
 * position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace ModelExchanger.Shared.Models.Extensions.UnitsNet
{
    public static class UnitsNetExtensions
    {
        /// <summary>
        /// Two nulls are equal. A null against a non-null falls through to default equality, which
        /// yields false.
        /// </summary>
        public static bool UnitsNetEquals<TUnit>(this TUnit value, TUnit other)
        {
            if (value is null && other is null)
                return true;

            if (value is not null && other is not null)
                if (value is IQuantity quantity && other is IQuantity otherQuantity)
                {
                    try
                    {
                        // The other side is converted into this value's unit, and the absolute
                        // tolerance of 1e-05 is measured in that unit, so the outcome can depend
                        // on which side is on the left. A conversion that throws ArgumentException
                        // counts as unequal.
                        return Comparison.Equals((double)quantity.Value, otherQuantity.As(quantity.Unit), 1e-05, ComparisonType.Absolute);
                    }
                    catch (ArgumentException)
                    {
                        return false;
                    }
                }

            // This is reached for non-quantity values, or when exactly one side is null.
            return EqualityComparer<TUnit>.Default.Equals(value, other);
        }

        public static bool UnitsNetSequenceEquals<TUnit>(this IEnumerable<TUnit> value, IEnumerable<TUnit> other)
        {
            if (value == null && other == null)
                return true;
            if (value == null || other == null)
                return false;

            // Both inputs are materialized once, so lazy sequences are enumerated only one time
            // each.
            var one = value.ToArray();
            var toCompare = other.ToArray();
            if (one.Length != toCompare.Length)
                return false;

            for (var counter = 0; counter < one.Length; counter++)
            {
                var first = one[counter];
                var second = toCompare[counter];
                if (!UnitsNetEquals(first, second))
                    return false;
            }

            return true;
        }

        public static int GetUnitsNetHashCode<TUnit>(this TUnit value)
        {
            if (value is IQuantity quantity)
            {
                // Hashing in the base unit makes equal amounts in different units hash alike. For
                // example, 1 km and 1000 m both hash from 1000 rounded to five decimals.
                var roundedValue = Math.Round(quantity.As(quantity.QuantityInfo.BaseUnitInfo.Value), 5,
                    MidpointRounding.AwayFromZero);

                return (quantity.QuantityInfo.Name, roundedValue, quantity.QuantityInfo.BaseUnitInfo.Value).GetHashCode();
            }

            // A null value hashes to 0.
            return value?.GetHashCode() ?? 0;
        }
    }
}
