/*
 * Pairs an enum-typed local coordinate system choice with an optional rotation and optional X, Y
 * and Z offsets. Rotation starts at zero and the offsets start unset. Equality needs the same enum
 * value and a rotation within an absolute 1e-05. Each offset must also be unset on both sides, or
 * set on both and within 1e-05.
 */
using System;
using GarveNor.CodeContracts;
using ModelExchanger.Shared.Models.Infrastructure;
using UnitsNet;
using static ModelExchanger.Shared.Models.Infrastructure.EquatableHelp;
using JetBrains.Annotations;

namespace ModelExchanger.AnalysisDataModel.Subtypes
{
    public sealed class LCSAdjustment<T> : IEquatable<LCSAdjustment<T>> where T : struct, Enum
    {
        [UsedImplicitly]
        public LCSAdjustment()
        {
            var defaultValue = default(T);
            // Rejects T unless the enum has a defined member with value zero, since default(T) is
            // zero.
            Guard.IsDefined(defaultValue, nameof(defaultValue));
            LCS = defaultValue;
        }

        public LCSAdjustment(T lcs)
        {
            Guard.IsDefined(lcs, nameof(lcs));
            LCS = lcs;
        }

        public T LCS { get; set; }

        public Angle Rotation { get; set; } = Angle.Zero;

        public Length? X { get; set; }

        public Length? Y { get; set; }

        public Length? Z { get; set; }

        public bool Equals(LCSAdjustment<T> other)
        {
            return Equals(other,  true);
        }

        public override bool Equals(object obj)
        {
            if (CheckObjectReference(obj))
            {
                return true;
            }
            // The reference check has already run here, so the private overload is told to skip
            // it.
            return obj is LCSAdjustment<T> other && Equals(other,  false);
        }

        private bool Equals(LCSAdjustment<T> other, bool checkReference)
        {
            if (checkReference && CheckObjectReference(other))
            {
                return true;
            }
            // The enum values compare through object.Equals, which boxes both; offsets of 0.5 and
            // 0.500004 in the same unit still match.
            return !ReferenceEquals(other, null) && Equals(LCS, other.LCS) && 
                Rotation.Equals(other.Rotation, 1e-05, ComparisonType.Absolute) && 
                LengthMatches(X, other.X) && 
                LengthMatches(Y, other.Y) && 
                LengthMatches(Z, other.Z);
        }

        private bool LengthMatches(Length? value, Length? otherValue)
        {
            // A value that is unset on one side and set on the other never matches.
            if (value == null && otherValue == null)
            {
                return true;
            }
            if (value != null && otherValue != null)
            {
                return value.Value.Equals(otherValue.Value, 1e-05, ComparisonType.Absolute);
            }
            return false;
        }

        private bool CheckObjectReference(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Rotation and the offsets are compared within a tolerance, so only LCS feeds the hash.
            return LCS.GetHashCode();
        }
    }
}
