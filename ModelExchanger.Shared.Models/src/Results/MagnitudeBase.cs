/*
 * Abstract base that holds an Extreme label. The label starts as "Not specified" and can only be
 * replaced with non-blank text. Equality and hashing both depend on that label alone.
 */
using System;
using GarveNor.CodeContracts;
using ModelExchanger.Shared.Models.Infrastructure;

namespace ModelExchanger.Shared.Models.Results
{
    public abstract class MagnitudeBase : IEquatable<MagnitudeBase>
    {
        private string extreme = "Not specified";

        public string Extreme
        {
            get { return extreme; }
            // Because null and whitespace are rejected, Extreme is never null, so GetHashCode
            // cannot throw.
            set { extreme = Guard.IsNotNullOrWhiteSpace(value, nameof(value)); }
        }

        public bool Equals(MagnitudeBase other)
        {
            return Equals(other, true);
        }

        private bool Equals(MagnitudeBase other, bool checkReference)
        {
            // A reference hit returns early; a null other is never equal.
            if (checkReference && EquatableHelp.CheckObjectReference(this, other))
                return true;
            if (other == null)
                return false;

            // Static object.Equals on two strings gives an ordinal, case-sensitive match.
            return Equals(Extreme, other.Extreme);
        }

        public override int GetHashCode()
        {
            return Extreme.GetHashCode();
        }
    }
}
