/*
 * Models a line load applied along one or more free curves given by coordinates, not attached to a
 * member. The public constructors accept one or two force-per-length values and route into a
 * private constructor. That constructor checks the load case and curve list and sets Distribution
 * from whether the second value exists. Two nullable triples of force-per-length components back
 * the two load-direction-vector interfaces. Every property writes its backing field and raises
 * OnPropertyChanged; equality compares the curves in order and then every property, and hashing
 * defers to the base class.
 */
using GarveNor;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Shared.Models.Extensions.UnitsNet;
using System;
using System.Collections.Generic;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Loads
{
    public sealed class StructuralCurveActionFree : StructuralAnalysisObjectBase, ILoadAnalysisObject, IEquatable<StructuralCurveActionFree>, IHasTwoLoadDirectionVectors<ForcePerLength>, IHasLoadDirectionVector<ForcePerLength>
    {
        /// <summary>
        /// Single-value form: forwards null, which the private constructor turns into a Uniform
        /// load.
        /// </summary>
        public StructuralCurveActionFree(Guid id, String name, StructuralLoadCase loadCase, IReadOnlyList<Curve<Coordinate>> curves, ForcePerLength value1) : this(id, name, loadCase, curves, value1, null) { }
        /// <summary>
        /// The cast to ForcePerLength? makes the chained call bind to the private constructor.
        /// Without it the arguments would match this same overload, and a constructor may not chain
        /// to itself. Passing a value here gives a Trapezoidal load.
        /// </summary>
        public StructuralCurveActionFree(Guid id, String name, StructuralLoadCase loadCase, IReadOnlyList<Curve<Coordinate>> curves, ForcePerLength value1, ForcePerLength value2)
            : this(id, name, loadCase, curves, value1, (ForcePerLength?)value2) { }

        private StructuralCurveActionFree(Guid id, String name, StructuralLoadCase loadCase, IReadOnlyList<Curve<Coordinate>> curves, ForcePerLength value1, ForcePerLength? value2)
            : base(id, name)
        {
            Guard.IsNotNull(loadCase, nameof(loadCase));
            Guard.IsNotNull(curves, nameof(curves));
            // Runs before any assignment: the load case must be non-null and the list must hold at
            // least one curve, so an empty list fails this check as well as a null one.
            Guard.HasAtLeastNElements(curves, 1, nameof(curves));
            LoadCase = loadCase;
            Curves = curves;
            Value1 = value1;
            Value2 = value2;
            // Example: value1 = 3 kN/m alone gives Uniform, and adding value2 = 6 kN/m gives
            // Trapezoidal. Only this constructor sets Distribution from Value2, and the Value2
            // setter does not revisit it.
            Distribution = value2 == null ? CurveDistribution.Uniform : CurveDistribution.Trapezoidal;
        }

        /// <summary>
        /// The parameterless path skips every guard, so LoadCase and Curves stay null until they
        /// are assigned; the defaults declared on the fields below still apply.
        /// </summary>
        private StructuralCurveActionFree() { }
        public StructuralLoadCase LoadCase
        {
            get { return _LoadCase; }
            set
            {
                // Like every setter here, it stores the value and raises OnPropertyChanged even
                // when the value is unchanged.
                _LoadCase = value;
                OnPropertyChanged(nameof(LoadCase));
            }
        }
        private StructuralLoadCase _LoadCase;

        public IReadOnlyList<Curve<Coordinate>> Curves
        {
            get { return _Curves; }
            set
            {
                _Curves = value;
                OnPropertyChanged(nameof(Curves));
            }
        }
        /// <summary>
        /// Order matters, because Equals pairs curves by index.
        /// </summary>
        private IReadOnlyList<Curve<Coordinate>> _Curves;

        public ForcePerLength Value1
        {
            get { return _Value1; }
            set
            {
                _Value1 = value;
                OnPropertyChanged(nameof(Value1));
            }
        }
        private ForcePerLength _Value1;

        public ForcePerLength? Value2
        {
            get { return _Value2; }
            set
            {
                _Value2 = value;
                OnPropertyChanged(nameof(Value2));
            }
        }
        private ForcePerLength? _Value2;

        public FlexibleEnum<ActionLoadType> Type
        {
            get { return _Type; }
            set
            {
                _Type = value;
                OnPropertyChanged(nameof(Type));
            }
        }
        private FlexibleEnum<ActionLoadType> _Type = new FlexibleEnum<ActionLoadType>(ActionLoadType.Standard);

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

        public ActionDirection Direction
        {
            get { return _Direction; }
            set
            {
                _Direction = value;
                OnPropertyChanged(nameof(Direction));
            }
        }
        /// <summary>
        /// A new load points along Z unless a caller changes it.
        /// </summary>
        private ActionDirection _Direction = ActionDirection.Z;

        public ForcePerLength? DirectionVectorX
        {
            get { return _DirectionVectorX; }
            set
            {
                _DirectionVectorX = value;
                OnPropertyChanged(nameof(DirectionVectorX));
            }
        }
        /// <summary>
        /// This is the first triple of optional components. Each one may be null on its own, and
        /// Equals compares each separately through UnitsNetEquals.
        /// </summary>
        private ForcePerLength? _DirectionVectorX;

        public ForcePerLength? DirectionVectorY
        {
            get { return _DirectionVectorY; }
            set
            {
                _DirectionVectorY = value;
                OnPropertyChanged(nameof(DirectionVectorY));
            }
        }
        private ForcePerLength? _DirectionVectorY;

        public ForcePerLength? DirectionVectorZ
        {
            get { return _DirectionVectorZ; }
            set
            {
                _DirectionVectorZ = value;
                OnPropertyChanged(nameof(DirectionVectorZ));
            }
        }
        private ForcePerLength? _DirectionVectorZ;


        public ForcePerLength? DirectionVectorX2
        {
            get { return _DirectionVectorX2; }
            set
            {
                _DirectionVectorX2 = value;
                OnPropertyChanged(nameof(DirectionVectorX2));
            }
        }
        /// <summary>
        /// Second triple, which serves IHasTwoLoadDirectionVectors alongside the first. All six
        /// components start null, and no code here ties whether they are set to Distribution.
        /// </summary>
        private ForcePerLength? _DirectionVectorX2;

        public ForcePerLength? DirectionVectorY2
        {
            get { return _DirectionVectorY2; }
            set
            {
                _DirectionVectorY2 = value;
                OnPropertyChanged(nameof(DirectionVectorY2));
            }
        }
        private ForcePerLength? _DirectionVectorY2;

        public ForcePerLength? DirectionVectorZ2
        {
            get { return _DirectionVectorZ2; }
            set
            {
                _DirectionVectorZ2 = value;
                OnPropertyChanged(nameof(DirectionVectorZ2));
            }
        }
        private ForcePerLength? _DirectionVectorZ2;

        public Validity Validity
        {
            get { return _Validity; }
            set
            {
                _Validity = value;
                OnPropertyChanged(nameof(Validity));
            }
        }
        /// <summary>
        /// Defaults to ZIsZero, while ValidityFrom and ValidityTo below start null.
        /// </summary>
        private Validity _Validity = Validity.ZIsZero;

        public Length? ValidityFrom
        {
            get { return _ValidityFrom; }
            set
            {
                _ValidityFrom = value;
                OnPropertyChanged(nameof(ValidityFrom));
            }
        }
        private Length? _ValidityFrom;

        public Length? ValidityTo
        {
            get { return _ValidityTo; }
            set
            {
                _ValidityTo = value;
                OnPropertyChanged(nameof(ValidityTo));
            }
        }
        private Length? _ValidityTo;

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

        public bool Equals(StructuralCurveActionFree other)
        {
            // Typed entry point: lets the private overload perform the reference check.
            return Equals(other, true);
        }

        public override bool Equals(object obj)
        {
            // The reference check is done here, so the private overload skips it, and an object of
            // another type compares unequal.
            if (CheckObjectReference(obj)) return true;
            return obj is StructuralCurveActionFree other && Equals(other, false);
        }
        private bool Equals(StructuralCurveActionFree other, bool checkReference)
        {
            if (checkReference && CheckObjectReference(other)) return true;
            // This explicit null check comes before the Curves access below, which would otherwise
            // dereference a null argument.
            if (other is null) return false;
            // Different counts return false before any element is compared; two curves against
            // three returns false at once.
            if (Curves.Count != other.Curves.Count) return false;
            bool isEqualArray = true;
            // Pairs curves by position and stops at the first mismatch, so the same curves in
            // another order, such as [a, b] against [b, a], compare unequal.
            for (int i = 0; i < Curves.Count; i++)
            {
                if (!Curves[i].Equals(other.Curves[i]))
                {
                    isEqualArray = false;
                    break;
                }
            }

            // The curve result is combined after base.Equals and LoadCase. All quantities go
            // through UnitsNetEquals with no explicit tolerance, including both direction triples
            // and the validity range. The beam-attached load, by contrast, applies a 1e-05
            // tolerance to its absolute lengths.
            return base.Equals(other) &&  Equals(LoadCase, other.LoadCase) && isEqualArray &&
                   UnitsNetExtensions.UnitsNetEquals(Value1, other.Value1) && UnitsNetExtensions.UnitsNetEquals(Value2, other.Value2) &&
                   Equals(Type, other.Type) && Distribution == other.Distribution && Direction == other.Direction &&
                   UnitsNetExtensions.UnitsNetEquals(DirectionVectorX, other.DirectionVectorX) && UnitsNetExtensions.UnitsNetEquals(DirectionVectorY, other.DirectionVectorY) && UnitsNetExtensions.UnitsNetEquals(DirectionVectorZ, other.DirectionVectorZ) &&
                   UnitsNetExtensions.UnitsNetEquals(DirectionVectorX2, other.DirectionVectorX2) && UnitsNetExtensions.UnitsNetEquals(DirectionVectorY2, other.DirectionVectorY2) && UnitsNetExtensions.UnitsNetEquals(DirectionVectorZ2, other.DirectionVectorZ2) &&
                   Validity == other.Validity && UnitsNetExtensions.UnitsNetEquals(ValidityFrom, other.ValidityFrom) && UnitsNetExtensions.UnitsNetEquals(ValidityTo, other.ValidityTo) &&
                   CoordinateSystem == other.CoordinateSystem && Location == other.Location;
                   }
        public override int GetHashCode()
        {
            // Delegates to the base hash only, so the curves, values and direction components do
            // not influence it.
            return base.GetHashCode();
        }
    }
}
