using System;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.Shared.Models.Extensions.UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Subtypes
{
    /// <summary>
    ///     Represents the constraint of one degree of freedom: its <see cref="ConstraintType" /> and its stiffness.
    /// </summary>
    /// <seealso cref="IConstraint{TStiffness}" />
    public class Constraint<TStiffness> : IEquatable<Constraint<TStiffness>>, IConstraint<TStiffness>
    {
        /// <summary>
        /// Used by the derived constraint and by deserialization.
        /// </summary>
        protected Constraint()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="Constraint{TStiffness}" /> class.
        /// </summary>
        /// <param name="type">The constraint type.</param>
        /// <param name="stiffness">The stiffness; left at its default when not given.</param>
        public Constraint(ConstraintType type, TStiffness stiffness = default)
        {
            Type = type;
            Stiffness = stiffness;
        }

        /// <summary>
        ///     Gets the constraint type.
        /// </summary>
        public ConstraintType Type { get; internal set; }

        /// <summary>
        ///     Gets the stiffness.
        /// </summary>
        public TStiffness Stiffness { get; internal set; }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            var other = obj as Constraint<TStiffness>;
            return other != null && Equals(other);
        }

        /// <summary>
        /// Same type and a stiffness within the UnitsNetEquals tolerance. The runtime type must
        /// match too, so a constraint with a resistance never equals one without.
        /// </summary>
        public bool Equals(Constraint<TStiffness> other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            return GetType() == other.GetType() &&
                   Type == other.Type &&
                   Stiffness.UnitsNetEquals(other.Stiffness);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The stiffness is compared with a tolerance, so only the type is hashed.
                return (int)Type * 397;
            }
        }
    }
}
