using System;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.Shared.Models.Extensions.UnitsNet;
using ModelExchanger.Shared.Models.Infrastructure;

namespace ModelExchanger.AnalysisDataModel.Subtypes
{
    /// <summary>
    ///     Represent a <see cref="Constraint" /> between a <see cref="Node" /> model and the remaining model.
    /// </summary>
    /// <seealso cref="IEquatable{Constraint{TStiffness, TResistance}}" />
    /// <seealso cref="IConstraint{TStiffness, TResistance}" />
    public sealed class Constraint<TStiffness, TResistance> : Constraint<TStiffness>,
        IEquatable<Constraint<TStiffness, TResistance>>, IConstraint<TStiffness, TResistance>
    {
        /// <summary>
        /// Private, so instances come only through the public constructor.
        /// </summary>
        private Constraint()
        {
        }

        /// <summary>
        ///     Gets or sets the <see cref="Constraint" /> resistance.
        /// </summary>
        /// <value>The resistance.</value>
        public TResistance Resistance { get; internal set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="Constraint{TStiffness, TResistance}" /> class.
        /// </summary>
        /// <param name="type">The <see cref="Constraint "/> type.</param>
        /// <param name="stiffness">The stiffness.</param>
        /// <param name="resistance">The resistance.</param>
        public Constraint(ConstraintType type, TStiffness stiffness, TResistance resistance) : base(type, stiffness) =>
            Resistance = resistance;

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            var other = obj as Constraint<TStiffness, TResistance>;
            return other != null && Equals(other);
        }

        /// <summary>
        /// Adds a Resistance comparison to the base comparison. A null argument gives false, and
        /// the same reference gives true.
        /// </summary>
        public bool Equals(Constraint<TStiffness, TResistance> other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            // Resistance is compared with the UnitsNetEquals extension, not with its own Equals.
            return base.Equals(other) &&
                   Resistance.UnitsNetEquals(other.Resistance);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes the base hash with the Resistance hash. A null Resistance contributes 0.
                return (base.GetHashCode() * 397) ^
                       (Resistance != null ? Resistance.GetHashCode() : 0);
            }
        }
    }
}
