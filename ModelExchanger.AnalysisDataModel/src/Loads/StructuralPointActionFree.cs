using System;
using GarveNor;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.Shared.Models.Extensions.UnitsNet;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Loads
{
    /// <summary>
    /// Represents a model free floating point action (e.g. Snow , Wind , Temperature)
    /// </summary>
    /// <seealso cref="System.IEquatable{T}" />
    /// <seealso cref="ModelExchanger.AnalysisDataModel.Base.StructuralAnalysisObjectBase" />
    /// <seealso cref="ModelExchanger.AnalysisDataModel.Interfaces.ILoadAnalysisObject" />
    /// <seealso cref="ModelExchanger.AnalysisDataModel.Interfaces.IHasLoadDirectionVector{TForce}" />
    public sealed class StructuralPointActionFree : StructuralAnalysisObjectBase, ILoadAnalysisObject, IEquatable<StructuralPointActionFree>, IHasLoadDirectionVector<Force>
    {
        #region Backing Fields

        private StructuralLoadCase _loadCase;

        private Force? _value;

        private Length _locationX;

        private Length _locationY;

        private Length _locationZ;

        private Force? _directionX;

        private Force? _directionY;

        private Force? _directionZ;

        /// <summary>
        /// Actions default to the global Z direction; only the vector constructor switches this to
        /// Vector.
        /// </summary>
        private ActionDirection _direction = ActionDirection.Z;

        /// <summary>
        /// The type
        /// </summary>
        private FlexibleEnum<ActionLoadType> _type = new FlexibleEnum<ActionLoadType>(ActionLoadType.Standard);

        /// <summary>
        /// Validity starts as ZIsZero, and ValidityFrom and ValidityTo stay null until set.
        /// </summary>
        private Validity _validity = Validity.ZIsZero;

        private Length? _validityFrom;

        private Length? _validityTo;

        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        private StructuralPointActionFree()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StructuralPointActionFree"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="loadCase">The load case.</param>
        /// <param name="value">The value.</param>
        /// <param name="locationX">The location x.</param>
        /// <param name="locationY">The location y.</param>
        /// <param name="locationZ">The location z.</param>
        public StructuralPointActionFree(Guid id, string name, StructuralLoadCase loadCase, Force value, Length locationX, Length locationY, Length locationZ)
            : base(id, name)
        {
            // The returned value is discarded here, unlike the vector constructor, which assigns
            // the guarded result directly.
            Guard.IsNotNull(loadCase, nameof(loadCase));

            // Every assignment goes through its property, so each one raises a change notification
            // during construction.
            LoadCase = loadCase;
            Value = value;
            X = locationX;
            Y = locationY;
            Z = locationZ;

            // A magnitude-based action carries no vector components, so all three start as null
            // and compare equal to another action whose vector is also unset.
            DirectionVectorX = null;
            DirectionVectorY = null;
            DirectionVectorZ = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StructuralPointActionFree"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="loadCase">The load case.</param>
        /// <param name="directionX">The value.</param>
        /// <param name="directionY">The value.</param>
        /// <param name="directionZ">The value.</param>
        /// <param name="locationX">The location x.</param>
        /// <param name="locationY">The location y.</param>
        /// <param name="locationZ">The location z.</param>
        public StructuralPointActionFree(Guid id, string name, StructuralLoadCase loadCase, Force directionX, Force directionY, Force directionZ, Length locationX, Length locationY, Length locationZ)
            : base(id, name)
        {
            // The load case is required here as well; Value is then nulled because the vector
            // components alone carry the force.
            LoadCase = Guard.IsNotNull(loadCase, nameof(loadCase));
            Value = null;
            // Direction must be Vector for the three components to describe the force, and
            // equality compares Direction as well as the components.
            Direction = ActionDirection.Vector;

            DirectionVectorX = directionX;
            DirectionVectorY = directionY;
            DirectionVectorZ = directionZ;

            X = locationX;
            Y = locationY;
            Z = locationZ;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the load case.
        /// </summary>
        /// <value>The load case.</value>
        public StructuralLoadCase LoadCase
        {
            get => _loadCase;
            set
            {
                _loadCase = value;
                OnPropertyChanged(nameof(LoadCase));
            }
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public Force? Value
        {
            get => _value;
            set
            {
                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        /// <summary>
        /// Gets the X.
        /// </summary>
        /// <value>The X.</value>
        public Length X
        {
            get => _locationX;
            set
            {
                _locationX = value;
                OnPropertyChanged(nameof(X));
            }
        }

        /// <summary>
        /// Gets the Y.
        /// </summary>
        /// <value>The Y.</value>
        public Length Y
        {
            get => _locationY;
            set
            {
                _locationY = value;
                OnPropertyChanged(nameof(Y));
            }
        }

        /// <summary>
        /// Gets the Z.
        /// </summary>
        /// <value>The Z.</value>
        public Length Z
        {
            get => _locationZ;
            set
            {
                _locationZ = value;
                OnPropertyChanged(nameof(Z));
            }
        }

        /// <summary>
        /// Gets the direction.
        /// </summary>
        /// <value>The direction.</value>
        public ActionDirection Direction
        {
            get => _direction;
            set
            {
                _direction = value;
                OnPropertyChanged(nameof(Direction));
            }
        }

        /// <summary>
        /// Gets or sets the direction vector x.
        /// </summary>
        /// <value>The direction vector x.</value>
        public Force? DirectionVectorX
        {
            get => _directionX;
            set
            {
                _directionX = value;
                OnPropertyChanged(nameof(DirectionVectorX));
            }
        }

        /// <summary>
        /// Gets or sets the direction vector y.
        /// </summary>
        /// <value>The direction vector y.</value>
        public Force? DirectionVectorY
        {
            get => _directionY;
            set
            {
                _directionY = value;
                OnPropertyChanged(nameof(DirectionVectorY));
            }
        }

        /// <summary>
        /// Gets or sets the direction vector z.
        /// </summary>
        /// <value>The direction vector z.</value>
        public Force? DirectionVectorZ
        {
            get => _directionZ;
            set
            {
                _directionZ = value;
                OnPropertyChanged(nameof(DirectionVectorZ));
            }
        }

        /// <summary>
        /// Gets or sets the type of the Loadtype.
        /// </summary>
        /// <value>The type of the Loadtype.</value>
        public FlexibleEnum<ActionLoadType> Type
        {
            get => _type;
            set
            {
                _type = value;
                OnPropertyChanged(nameof(Type));
            }
        }

        /// <summary>
        /// Gets the coordinate sys.
        /// </summary>
        /// <value>The coordinate sys.</value>
        public CoordinateSystem CoordinateSystem { get; }

        /// <summary>
        /// Gets or sets the validity.
        /// </summary>
        /// <value>The validity.</value>
        public Validity Validity
        {
            get => _validity;
            set
            {
                _validity = value;
                OnPropertyChanged(nameof(Validity));
            }
        }

        /// <summary>
        /// Gets or sets the validity from.
        /// </summary>
        /// <value>The validity from.</value>
        public Length? ValidityFrom
        {
            get => _validityFrom;
            set
            {
                _validityFrom = value;
                OnPropertyChanged(nameof(ValidityFrom));
            }
        }

        /// <summary>
        /// Gets or sets the validity to.
        /// </summary>
        /// <value>The validity to.</value>
        public Length? ValidityTo
        {
            get => _validityTo;
            set
            {
                _validityTo = value;
                OnPropertyChanged(nameof(ValidityTo));
            }
        }

        #endregion

        #region IEquatable

        /// <inheritdoc />
        public bool Equals(StructuralPointActionFree other)
        {
            return Equals(other, true);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (CheckObjectReference(obj)) return true;

            var other = obj as StructuralPointActionFree;

            return other != null && Equals(other, false);
        }

        /// <summary>
        /// Checks the equality between this instance and another instance.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <param name="checkReference">if set to <c>true</c> [check reference].</param>
        private bool Equals(StructuralPointActionFree other, bool checkReference)
        {
            if (checkReference && CheckObjectReference(other)) return true;
            // Forces and locations compare through UnitsNetEquals, which also handles the nullable
            // Value and vector components, so null on both sides counts as equal.
            return base.Equals(other)
                   && Equals(LoadCase, other.LoadCase)
                   && Value.UnitsNetEquals(other.Value)
                   && X.UnitsNetEquals(other.X)
                   && Y.UnitsNetEquals(other.Y)
                   && Z.UnitsNetEquals(other.Z)
                   && Direction == other.Direction
                   && DirectionVectorX.UnitsNetEquals(other.DirectionVectorX)
                   && DirectionVectorY.UnitsNetEquals(other.DirectionVectorY)
                   && DirectionVectorZ.UnitsNetEquals(other.DirectionVectorZ)
                   && Equals(Type, other.Type)
                   && CoordinateSystem == other.CoordinateSystem
                   && Validity == other.Validity
                   && (ValidityFrom.HasValue && other.ValidityFrom.HasValue
                       ? ValidityFrom.Value.Equals(other.ValidityFrom.Value, 1e-5, ComparisonType.Absolute)
                       : !ValidityFrom.HasValue && !other.ValidityFrom.HasValue)
                   && (ValidityTo.HasValue && other.ValidityTo.HasValue
                       ? ValidityTo.Value.Equals(other.ValidityTo.Value, 1e-5, ComparisonType.Absolute)
                       : !ValidityTo.HasValue && !other.ValidityTo.HasValue);
        }

        /// <inheritdoc />
        // ReSharper disable NonReadonlyMemberInGetHashCode
        public override int GetHashCode()
        {
            // The hash ignores every load-specific field, so mutating them leaves the hash stable
            // while equal actions still share it.
            return base.GetHashCode();
        }

        #endregion
    }
}
