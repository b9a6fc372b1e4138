using System;
using GarveNor;
using GarveNor.CodeContracts;
using JetBrains.Annotations;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Loads
{
    /// <summary>
    /// A structural point moment.
    /// </summary>
    [PublicAPI]
    public sealed class StructuralPointMoment<TPointStructuralReference>
        : StructuralPointLoadBase<Torque, MomentDirection>, IEquatable<StructuralPointMoment<TPointStructuralReference>>
        where TPointStructuralReference : IPointStructuralReference
    {
        /// <summary>
        /// The structural reference where the force is acting on.
        /// </summary>
        private TPointStructuralReference structuralReference;

        /// <summary>Initializes a new instance of the <see cref="StructuralPointMoment{TPointStructuralReference}" /> class.</summary>
        private StructuralPointMoment()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="StructuralPointMoment{TPointStructuralReference}" /> class.</summary>
        /// <param name="id">The creation id.</param>
        /// <param name="name">The name.</param>
        /// <param name="forceAction">The force action.</param>
        /// <param name="value">The value.</param>
        /// <param name="structuralLoadCase">The structural load case.</param>
        /// <param name="structuralReference">The structural reference.</param>
        public StructuralPointMoment(Guid id, string name, PointForceAction forceAction, Torque value, StructuralLoadCase structuralLoadCase, TPointStructuralReference structuralReference)
            : base(id, name, value, structuralLoadCase, forceAction)
        {
            // The base constructor has already checked the load case; the structural reference
            // is checked here.
            Guard.IsNotNull(structuralReference, nameof(structuralReference));

            this.StructuralReference = structuralReference;
            // A point moment always starts about Mz; set Direction afterwards to change the axis.
            this.Direction = MomentDirection.Z;
        }

        /// <summary>Gets or sets the structural reference where the force is acting on.</summary>
        /// <value>The structural reference.</value>
        public TPointStructuralReference StructuralReference
        {
            get => this.structuralReference;

            set
            {
                this.structuralReference = value;
                this.OnPropertyChanged(nameof(this.StructuralReference));
            }
        }

        /// <inheritdoc />
        public bool Equals(StructuralPointMoment<TPointStructuralReference> other)
        {
            return this.Equals(other, checkReference: true);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (this.CheckObjectReference(obj)) return true;
            // Comparison is limited to the same reference type argument; moments on different
            // point reference types are never equal.
            return obj is StructuralPointMoment<TPointStructuralReference> other && Equals(other, checkReference: false);
        }

        /// <inheritdoc />
        private bool Equals(StructuralPointMoment<TPointStructuralReference> other, bool checkReference)
        {
            if (checkReference && CheckObjectReference(other)) return true;

            // The structural reference is compared only after the base fields match. A null
            // reference on this side throws at this call.
            if (base.Equals(other)) return this.StructuralReference.Equals(other.StructuralReference);
            return false;
        }

        /// <inheritdoc />
        public override int GetHashCode() => base.GetHashCode();
    }
}
