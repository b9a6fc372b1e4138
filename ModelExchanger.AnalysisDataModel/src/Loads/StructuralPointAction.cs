using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using System;
using ModelExchanger.Shared.Models.Extensions.UnitsNet;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Loads
{
    /// <summary>
    /// Represents a point (concentrated) action (e.g. Snow, Wind, Temperature) that is attached to a load reference, such as a structural point or a structural curve
    /// </summary>
    /// <seealso cref="System.IEquatable{T}" />
    /// <seealso cref="ModelExchanger.AnalysisDataModel.Interfaces.IHasLoadDirectionVector{TForce}" />
    /// <seealso cref="StructuralPointLoadBase{TForce, TActionDirection}" />
    public sealed class StructuralPointAction<TPointStructuralReference> : StructuralPointLoadBase<Force, ActionDirection>, IEquatable<StructuralPointAction<TPointStructuralReference>>, IHasLoadDirectionVector<Force> where TPointStructuralReference : class, IPointStructuralReference
    {
        #region Backing Fields

        /// <summary>
        /// The structural reference
        /// </summary>
        private TPointStructuralReference _structuralReference;

        private Force? _directionVectorX;

        private Force? _directionVectorY;

        private Force? _directionVectorZ;

        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        private StructuralPointAction()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StructuralPointAction{TPointStructuralReference}" /> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <param name="loadCase">The load case.</param>
        /// <param name="forceAction">The force action.</param>
        /// <param name="reference">The reference.</param>
        public StructuralPointAction(Guid id, string name, Force value, StructuralLoadCase loadCase, PointForceAction forceAction, TPointStructuralReference reference)
            : base(id, name, value, loadCase, forceAction)
        {
            // Unlike the load case, which the base constructor handles, the reference is checked
            // here, so a null reference fails before any property is set.
            Guard.IsNotNull(reference, nameof(reference));

            StructuralReference = reference;
            // The base constructor takes no direction, so every new action is fixed to Z here; the
            // vector properties are left null.
            Direction = ActionDirection.Z;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the structural reference.
        /// </summary>
        /// <value>The structural reference.</value>
        public TPointStructuralReference StructuralReference
        {
            get => _structuralReference;
            set
            {
                _structuralReference = value;
                OnPropertyChanged(nameof(StructuralReference));
            }
        }

        /// <summary>
        /// Gets or sets the direction vector x.
        /// </summary>
        /// <value>The direction vector x.</value>
        public Force? DirectionVectorX
        {
            get => _directionVectorX;
            set
            {
                _directionVectorX = value; 
                OnPropertyChanged(nameof(DirectionVectorX));
            }
        }

        /// <summary>
        /// Gets or sets the direction vector y.
        /// </summary>
        /// <value>The direction vector y.</value>
        public Force? DirectionVectorY
        {
            get => _directionVectorY; 
            set
            {
                _directionVectorY = value;
                OnPropertyChanged(nameof(DirectionVectorY));
            }
        }

        /// <summary>
        /// Gets or sets the direction vector z.
        /// </summary>
        /// <value>The direction vector z.</value>
        public Force? DirectionVectorZ
        {
            get => _directionVectorZ;
            set
            {
                _directionVectorZ = value;
                OnPropertyChanged(nameof(DirectionVectorZ));
            }
        }

        #endregion

        #region IEquatable

        /// <inheritdoc />
        public bool Equals(StructuralPointAction<TPointStructuralReference> other)
        {
            return Equals(other, true);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (CheckObjectReference(obj)) return true;

            var other = obj as StructuralPointAction<TPointStructuralReference>;

            return other != null && Equals(other, false);
        }

        /// <summary>
        /// Checks the equality between this instance and another instance.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <param name="checkReference">if set to <c>true</c> [check reference].</param>
        private bool Equals(StructuralPointAction<TPointStructuralReference> other, bool checkReference)
        {
            if (checkReference && CheckObjectReference(other)) return true;

            // StructuralReference is called directly, so an instance whose reference was later set
            // to null throws here instead of returning false.
            return base.Equals(other) &&
                StructuralReference.Equals(other.StructuralReference) &&
                DirectionVectorX.UnitsNetEquals(other.DirectionVectorX) &&
                DirectionVectorY.UnitsNetEquals(other.DirectionVectorY) &&
                DirectionVectorZ.UnitsNetEquals(other.DirectionVectorZ);
        }

        /// <inheritdoc />
        // ReSharper disable NonReadonlyMemberInGetHashCode
        public override int GetHashCode()
        {
            // Only base state is hashed, so the reference and vector components never affect the
            // hash, and editing them does not break hash-based collections.
            return base.GetHashCode();
        }

        #endregion
    }
}
