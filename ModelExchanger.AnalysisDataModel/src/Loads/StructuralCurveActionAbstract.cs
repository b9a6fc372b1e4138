/*
 * Defines the shared state of a load that acts along a beam, generic over the direction enum and
 * the unit-bearing quantity type used for its magnitude. Derived types pick a constructor taking
 * one value or two, and both funnel into a single private constructor. That constructor checks the
 * force action and load case and sets Distribution from whether a second value was given. Every
 * property stores into a private backing field and then raises OnPropertyChanged with its own
 * name. Equality compares every property, using a tolerance for the absolute positions, while
 * hashing defers to the base class.
 */
using GarveNor;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.Shared.Models.Extensions.UnitsNet;
using System;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Loads
{
    /// <summary>
    /// Curve load attached to beam
    /// </summary>
    public abstract class StructuralCurveActionAbstract<TDirection, TValue> : StructuralAnalysisObjectBase,
        ILoadAnalysisObject, IHasCoordinateDefinition, IHasParentId, IEquatable<StructuralCurveActionAbstract<TDirection, TValue>>
    where TDirection : Enum where TValue :struct, IQuantity
    {
        /// <summary>
        /// Leaves every field at its default and runs no guard: LoadCase is null, Type is Standard,
        /// the relative range is 0 to 1, and Direction holds the enum's zero value.
        /// </summary>
        protected StructuralCurveActionAbstract() { }

        /// <summary>
        /// Single-value form: passes null as the second value, so the object is built as a Uniform
        /// load.
        /// </summary>
        protected StructuralCurveActionAbstract(Guid id, String name, CurveForceAction forceAction, TValue value1, StructuralLoadCase loadCase)
            : this(id, name, loadCase, forceAction, value1, null)
        { }

        /// <summary>
        /// Two-value form. The arguments are passed with loadCase before forceAction, an order that
        /// only the private constructor matches, so the chained call resolves there and not back to
        /// this overload; value2 converts to TValue? and yields a Trapezoidal load.
        /// </summary>
        protected StructuralCurveActionAbstract(Guid id, String name, CurveForceAction forceAction, TValue value1, TValue value2, StructuralLoadCase loadCase)
            : this(id, name, loadCase, forceAction, value1, value2)
        { }

        /// <summary>
        /// Value2 is nullable here so that both public paths share one body, and its nullness is
        /// the only input that decides Distribution.
        /// </summary>
        private StructuralCurveActionAbstract(Guid id, String name, StructuralLoadCase loadCase, CurveForceAction forceAction, TValue value1, TValue? value2)
            : base(id, name)
        {
            // Both checks come before any property is assigned, and so before any property-changed
            // notification is raised.
            Guard.IsDefined(forceAction, nameof(forceAction));
            Guard.IsNotNull(loadCase, nameof(loadCase));
            ForceAction = forceAction;
            Value1 = value1;
            LoadCase = loadCase;
            Value2 = value2;
            // Example: a call with only value1 = 5 kN/m leaves Value2 null and gives Uniform,
            // while adding value2 = 8 kN/m gives Trapezoidal. Distribution is derived only here,
            // so later writes to Value2 through its setter leave Distribution as it was.
            Distribution = value2 == null ? CurveDistribution.Uniform : CurveDistribution.Trapezoidal;
        }

        /// <inheritdoc cref="ILoadAnalysisObject"/>
        public StructuralLoadCase LoadCase
        {
            get { return _LoadCase; }
            set
            {
                // Every setter in this class follows this pattern: it stores the value, then
                // raises OnPropertyChanged without checking whether the value changed, so
                // assigning the same value still notifies.
                _LoadCase = value;
                OnPropertyChanged(nameof(LoadCase));
            }
        }
        private StructuralLoadCase _LoadCase;

        /// <summary>
        /// Load type e.g. dead load or imposed load
        /// </summary>
        public FlexibleEnum<ActionLoadType> Type
        {
            get { return _Type; }
            set
            {
                _Type = value;
                OnPropertyChanged(nameof(Type));
            }
        }
        /// <summary>
        /// New instances start as Standard loads until a caller overrides Type.
        /// </summary>
        private FlexibleEnum<ActionLoadType> _Type = new FlexibleEnum<ActionLoadType>(ActionLoadType.Standard);

        /// <summary>
        /// Load direction e.g. local x, local y ...
        /// </summary>
        public TDirection Direction
        {
            get { return _Direction; }
            set
            {
                _Direction = value;
                OnPropertyChanged(nameof(Direction));
            }
        }
        private TDirection _Direction;

        /// <summary>
        /// Post-analysis force
        /// </summary>
        public CurveForceAction ForceAction
        {
            get { return _ForceAction; }
            set
            {
                _ForceAction = value;
                OnPropertyChanged(nameof(ForceAction));
            }
        }
        private CurveForceAction _ForceAction;

        /// <summary>
        /// Distribution of the load e.g. Uniform or Trapezoidal
        /// </summary>
        public CurveDistribution Distribution
        {
            get { return _Distribution; }
            set
            {
                _Distribution = value;
                OnPropertyChanged(nameof(Distribution));
            }
        }
        private CurveDistribution _Distribution;

        /// <summary>
        /// The main force value of the load (e.g. ForcePerLength)
        /// </summary>
        public TValue Value1
        {
            get { return _Value1; }
            set
            {
                _Value1 = value;
                OnPropertyChanged(nameof(Value1));
            }
        }
        private TValue _Value1;

        /// <summary>
        /// In trapezoidal loads the main Value1 is the value at the start node,
        /// and value2 is the value at the end node
        /// </summary>
        public TValue? Value2
        {
            get { return _Value2; }
            set
            {
                _Value2 = value;
                OnPropertyChanged(nameof(Value2));
            }
        }
        /// <summary>
        /// A null value means there is no end value, and the constructor maps that to a Uniform
        /// distribution.
        /// </summary>
        private TValue? _Value2;

        public CoordinateSystem CoordinateSystem
        {
            get { return _CoordinateSystem; }
            set
            {
                _CoordinateSystem = value;
                OnPropertyChanged(nameof(CoordinateSystem));
            }
        }
        private CoordinateSystem _CoordinateSystem;

        public Location Location
        {
            get { return _Location; }
            set
            {
                _Location = value;
                OnPropertyChanged(nameof(Location));
            }
        }
        private Location _Location;

        public ExtentOfForceOnBeam Extent
        {
            get { return _Extent; }
            set
            {
                _Extent = value;
                OnPropertyChanged(nameof(Extent));
            }
        }
        private ExtentOfForceOnBeam _Extent;

        public CoordinateDefinition CoordinateDefinition
        {
            get { return _CoordinateDefinition; }
            set
            {
                _CoordinateDefinition = value;
                OnPropertyChanged(nameof(CoordinateDefinition));
            }
        }
        private CoordinateDefinition _CoordinateDefinition;

        public Origin Origin
        {
            get { return _Origin; }
            set
            {
                _Origin = value;
                OnPropertyChanged(nameof(Origin));
            }
        }
        private Origin _Origin;

        public double? StartPointRelative
        {
            get { return _StartPointRelative; }
            set
            {
                _StartPointRelative = value;
                OnPropertyChanged(nameof(StartPointRelative));
            }
        }
        /// <summary>
        /// The defaults 0 and 1 apply even on the parameterless path, while the absolute start and
        /// end below default to null.
        /// </summary>
        private double? _StartPointRelative = 0;

        public double? EndPointRelative
        {
            get { return _EndPointRelative; }
            set
            {
                _EndPointRelative = value;
                OnPropertyChanged(nameof(EndPointRelative));
            }
        }
        private double? _EndPointRelative = 1;

        public Length? StartPointAbsolute
        {
            get { return _StartPointAbsolute; }
            set
            {
                _StartPointAbsolute = value;
                OnPropertyChanged(nameof(StartPointAbsolute));
            }
        }
        private Length? _StartPointAbsolute;

        public Length? EndPointAbsolute
        {
            get { return _EndPointAbsolute; }
            set
            {
                _EndPointAbsolute = value;
                OnPropertyChanged(nameof(EndPointAbsolute));
            }
        }
        private Length? _EndPointAbsolute;

        public Guid? ParentId
        {
            get { return _ParentId; }
            set
            {
                _ParentId = value;
                OnPropertyChanged(nameof(ParentId));
            }
        }
        private Guid? _ParentId;

        public bool Equals(StructuralCurveActionAbstract<TDirection, TValue> other)
        {
            // Typed entry point: asks the private overload to run the reference check itself.
            return Equals(other, true);
        }

        public override bool Equals(object obj)
        {
            // The reference check runs here, so the private overload is called with checkReference
            // false to avoid repeating it; an object of another type fails the pattern match and
            // compares unequal.
            if (CheckObjectReference(obj)) return true;
            return obj is StructuralCurveActionAbstract<TDirection, TValue> other && Equals(other, false);
        }

        private bool Equals(StructuralCurveActionAbstract<TDirection, TValue> other, bool checkReference)
        {
            if (checkReference && CheckObjectReference(other)) return true;
            // Short-circuits through the base state, then through every property in turn, and
            // Value1 and Value2 go through UnitsNetEquals. The absolute start and end lengths are
            // matched with an absolute tolerance of 1e-05. Both null is equal and one null is
            // unequal, and 2.000001 against 2.000008 in the same unit counts as equal. The
            // relative positions use plain double?.Equals with no tolerance.
            return base.Equals(other) && Equals(Type, other.@Type) &&
                   Direction.Equals(other.Direction) && ForceAction == other.ForceAction && Distribution == other.Distribution &&
                   UnitsNetExtensions.UnitsNetEquals(Value1, other.Value1) && UnitsNetExtensions.UnitsNetEquals(Value2, other.Value2) &&
                   Equals(LoadCase, other.LoadCase) &&
                   CoordinateSystem == other.CoordinateSystem && Location == other.Location && CoordinateDefinition == other.CoordinateDefinition &&
                   Extent == other.Extent && StartPointRelative.Equals(other.StartPointRelative) && EndPointRelative.Equals(other.EndPointRelative) &&
                   (StartPointAbsolute.HasValue && other.StartPointAbsolute.HasValue
                       ? StartPointAbsolute.Value.Equals(other.StartPointAbsolute.Value, 1e-05, ComparisonType.Absolute)
                       : !StartPointAbsolute.HasValue && !other.StartPointAbsolute.HasValue) &&
                   (EndPointAbsolute.HasValue && other.EndPointAbsolute.HasValue
                       ? EndPointAbsolute.Value.Equals(other.EndPointAbsolute.Value, 1e-05, ComparisonType.Absolute)
                       : !EndPointAbsolute.HasValue && !other.EndPointAbsolute.HasValue) &&
                   Origin == other.Origin && Equals(ParentId, other.ParentId);
        }

        public override int GetHashCode()
        {
            // Delegates entirely to the base hash, so none of the fields added in this class
            // affect the result, including the lengths compared with a tolerance.
            return base.GetHashCode();
        }
    }
}
