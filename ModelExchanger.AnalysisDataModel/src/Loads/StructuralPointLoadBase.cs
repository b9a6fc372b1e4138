using System;
using GarveNor;
using GarveNor.CodeContracts;
using JetBrains.Annotations;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.Shared.Models.Extensions.UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Loads
{
    /// <summary>
    /// A structural point load base.
    /// </summary>
    /// <seealso cref="StructuralAnalysisObjectBase" />
    /// <seealso cref="ILoadAnalysisObject" />
    [PublicAPI]
    public abstract class StructuralPointLoadBase<TTypeOfValue, TTypeOfDirection>
        : StructuralAnalysisObjectBase, ILoadAnalysisObject, IEquatable<StructuralPointLoadBase<TTypeOfValue, TTypeOfDirection>>
    {
        /// <summary>
        /// The value.
        /// </summary>
        private TTypeOfValue value;

        /// <summary>
        /// The load case.
        /// </summary>
        private StructuralLoadCase loadCase;

        /// <summary>
        /// The force action.
        /// </summary>
        private PointForceAction forceAction;

        /// <summary>
        /// The type.
        /// </summary>
        private FlexibleEnum<ActionLoadType> type = new FlexibleEnum<ActionLoadType>(ActionLoadType.Standard);

        /// <summary>
        /// The direction.
        /// </summary>
        private TTypeOfDirection direction;

        /// <summary>
        /// The coordinate system.
        /// </summary>
        private CoordinateSystem coordinateSystem;

        /// <summary>Initializes a new instance of the <see cref="StructuralPointLoadBase{TTypeOfValue, TTypeOfDirection}" /> class.</summary>
        protected StructuralPointLoadBase()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="StructuralPointLoadBase{TTypeOfValue, TTypeOfDirection}" /> class.</summary>
        /// <param name="id">The creation id.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <param name="loadCase">The load case.</param>
        /// <param name="forceAction">The force action.</param>
        protected StructuralPointLoadBase(Guid id, string name, TTypeOfValue value, StructuralLoadCase loadCase, PointForceAction forceAction)
            : base(id, name)
        {
            // The load case is checked before any property is set, so a null case throws before a
            // single change notification is raised.
            Guard.IsNotNull(loadCase, nameof(loadCase));
            // Only defined members of the force action enumeration are accepted; an undefined cast
            // integer throws here.
            Guard.IsDefined(forceAction, nameof(forceAction));

            // Value, load case and force action go through the setters, so each raises its change
            // notification during construction.
            this.Value = value;
            this.LoadCase = loadCase;
            this.ForceAction = forceAction;
        }

        /// <summary>Gets or sets the value of the structural point load.</summary>
        /// <value>The value.</value>
        public TTypeOfValue Value
        {
            get => this.value;

            set
            {
                this.value = value;
                this.OnPropertyChanged(nameof(this.Value));
            }
        }

        /// <summary>Gets or sets the load case.</summary>
        /// <value>The load case object.</value>
        public StructuralLoadCase LoadCase
        {
            get => this.loadCase;

            set
            {
                this.loadCase = value;
                this.OnPropertyChanged(nameof(this.LoadCase));
            }
        }

        /// <summary>Gets or sets a value indicating whether the load is permanent or short-term.</summary>
        /// <value>The force action.</value>
        public PointForceAction ForceAction
        {
            get => this.forceAction;

            set
            {
                this.forceAction = value;
                this.OnPropertyChanged(nameof(this.ForceAction));
            }
        }

        /// <summary>Gets or sets the type.</summary>
        /// <value>The type.</value>
        public FlexibleEnum<ActionLoadType> Type
        {
            // Type starts as the standard load type; a derived constructor that sets nothing else
            // still compares on that default.
            get => this.type;

            set
            {
                this.type = value;
                this.OnPropertyChanged(nameof(this.Type));
            }
        }

        /// <summary>Gets or sets the direction.</summary>
        /// <value>The direction.</value>
        public TTypeOfDirection Direction
        {
            // Direction is never set by this base class, so until a derived type assigns it, it
            // holds the default of its type.
            get => this.direction;

            set
            {
                this.direction = value;
                this.OnPropertyChanged(nameof(this.Direction));
            }
        }

        /// <summary>Gets or sets the coordinate system.</summary>
        /// <value>The coordinate system.</value>
        public CoordinateSystem CoordinateSystem
        {
            get => this.coordinateSystem;

            set
            {
                this.coordinateSystem = value;
                this.OnPropertyChanged(nameof(this.CoordinateSystem));
            }
        }

        /// <inheritdoc />
        public bool Equals(StructuralPointLoadBase<TTypeOfValue, TTypeOfDirection> other)
        {
            // The reference check happens only here; the object overload has done its own check
            // before calling in.
            return this.Equals(other, checkReference: true);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (this.CheckObjectReference(obj)) return true;
            // The object must be this exact closed generic type; a load with a different value or
            // direction type is never equal.
            return obj is StructuralPointLoadBase<TTypeOfValue, TTypeOfDirection> other && Equals(other, checkReference: false);
        }

        /// <inheritdoc />
        private bool Equals(StructuralPointLoadBase<TTypeOfValue, TTypeOfDirection> other, bool checkReference)
        {
            if (checkReference && this.CheckObjectReference(other)) return true;

            // Quantities compare through the UnitsNet equality helper rather than the struct's own
            // equality. The direction comparison calls Equals on the instance, so a reference
            // direction type that is null throws here.
            return base.Equals(other)
                   && this.Value.UnitsNetEquals(other.Value)
                   && Equals(this.LoadCase, other.LoadCase)
                   && this.ForceAction == other.ForceAction
                   && Equals(this.Type, other.Type)
                   && this.Direction.Equals(other.Direction)
                   && this.CoordinateSystem == other.CoordinateSystem;
        }

        /// <inheritdoc />
        public override int GetHashCode() => base.GetHashCode();
    }
}
