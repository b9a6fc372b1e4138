/*
 * Models a connection along an edge of a structural surface member. It stores the member, an edge
 * index, start and end points given both as relative values and as optional absolute lengths, a
 * coordinate definition and origin, three translation and three rotation constraints, and an
 * optional parent id. Each setter stores its value and then raises OnPropertyChanged. Equals
 * compares every stored field, and absolute lengths match within a tolerance, while the hash comes
 * only from the base object.
 */
using System;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Subtypes;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.StructuralElements
{
    /// <summary>
    /// OnPropertyChanged and CheckObjectReference are inherited rather than defined here, and the
    /// IEquatable contract is served through the private Equals overload below.
    /// </summary>
    public sealed class RelConnectsSurfaceEdge : StructuralAnalysisObjectBase, IEquatable<RelConnectsSurfaceEdge>,
        IStructuralElementAnalysisObject, IHasTranslationConstraints<Pressure?>, IHasRotationalConstraints<RotationalStiffnessPerLength?>, IHasEdgeIndexOfStructuralSurfaceMember,
        IHasCoordinateDefinition, IHasParentId
    {
        /// <summary>
        /// This constructor skips the null check, so an instance made through it has a null
        /// Member2D and Edge 0, while the field initializers still give relative points 0 and 1 and
        /// Rigid constraints.
        /// </summary>
        private RelConnectsSurfaceEdge()
        {
        }

        /// <summary>
        /// Initializes a new instance of a <see cref="RelConnectsSurfaceEdge"/> object.
        /// </summary>
        public RelConnectsSurfaceEdge(Guid id, string name, StructuralSurfaceMember member2D, int edge)
            : base(id, name)
        {
            // The null check only guards construction: the public Member2D setter accepts null
            // afterwards.
            Guard.IsNotNull(member2D, nameof(member2D));
            Member2D = member2D;
            // Edge is stored as given with no range check, so a negative index is kept. Both
            // assignments go through the setters, so change notifications already fire during
            // construction.
            Edge = edge;
        }

        private StructuralSurfaceMember member2D;
        public StructuralSurfaceMember Member2D
        {
            get { return member2D; }
            set
            {
                member2D = value;
                // Notification fires on every assignment, even when the value is unchanged, and
                // always after the field is written, so listeners read the new value; every setter
                // below follows this order.
                OnPropertyChanged(nameof(Member2D));
            }
        }

        private int edge;
        public int Edge
        {
            get { return edge; }
            set
            {
                edge = value;
                OnPropertyChanged(nameof(Edge));
            }
        }

        private CoordinateDefinition coordinateDefinition;
        public CoordinateDefinition CoordinateDefinition
        {
            get { return coordinateDefinition; }
            set
            {
                coordinateDefinition = value;
                OnPropertyChanged(nameof(CoordinateDefinition));
            }
        }

        private Origin origin;
        public Origin Origin
        {
            get { return origin; }
            set
            {
                origin = value;
                OnPropertyChanged(nameof(Origin));
            }
        }

        /// <summary>
        /// With this default of 0 and the end default of 1, a fresh object spans relative 0 to 1.
        /// Neither setter checks the range or that start stays below end.
        /// </summary>
        private double? startPointRelative = 0;
        public double? StartPointRelative
        {
            get { return startPointRelative; }
            set
            {
                startPointRelative = value;
                OnPropertyChanged(nameof(StartPointRelative));
            }
        }

        private double? endPointRelative = 1;
        public double? EndPointRelative
        {
            get { return endPointRelative; }
            set
            {
                endPointRelative = value;
                OnPropertyChanged(nameof(EndPointRelative));
            }
        }

        /// <summary>
        /// Absolute points default to null and are independent of the relative ones, and nothing
        /// keeps the two forms consistent.
        /// </summary>
        private Length? startPointAbsolute;
        public Length? StartPointAbsolute
        {
            get { return startPointAbsolute; }
            set
            {
                startPointAbsolute = value;
                OnPropertyChanged(nameof(StartPointAbsolute));
            }
        }

        private Length? endPointAbsolute;
        public Length? EndPointAbsolute
        {
            get { return endPointAbsolute; }
            set
            {
                endPointAbsolute = value;
                OnPropertyChanged(nameof(EndPointAbsolute));
            }
        }
        #region Constraints

        /// <summary>
        /// Each constraint field gets its own Constraint instance, with type Rigid and a null
        /// stiffness value.
        /// </summary>
        private Constraint<Pressure?> translationX = new Constraint<Pressure?>(ConstraintType.Rigid, null);
        public Constraint<Pressure?> TranslationX
        {
            get { return translationX; }
            set
            {
                translationX = value;
                OnPropertyChanged(nameof(TranslationX));
            }
        }

        private Constraint<Pressure?> translationY = new Constraint<Pressure?>(ConstraintType.Rigid, null);
        public Constraint<Pressure?> TranslationY
        {
            get { return translationY; }
            set
            {
                translationY = value;
                OnPropertyChanged(nameof(TranslationY));
            }
        }

        private Constraint<Pressure?> translationZ = new Constraint<Pressure?>(ConstraintType.Rigid, null);
        public Constraint<Pressure?> TranslationZ
        {
            get { return translationZ; }
            set
            {
                translationZ = value;
                OnPropertyChanged(nameof(TranslationZ));
            }
        }

        private Constraint<RotationalStiffnessPerLength?> rotationX = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Rigid, null);
        public Constraint<RotationalStiffnessPerLength?> RotationX
        {
            get { return rotationX; }
            set
            {
                rotationX = value;
                OnPropertyChanged(nameof(RotationX));
            }
        }

        private Constraint<RotationalStiffnessPerLength?> rotationY = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Rigid, null);
        public Constraint<RotationalStiffnessPerLength?> RotationY
        {
            get { return rotationY; }
            set
            {
                rotationY = value;
                OnPropertyChanged(nameof(RotationY));
            }
        }

        private Constraint<RotationalStiffnessPerLength?> rotationZ = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Rigid, null);
        public Constraint<RotationalStiffnessPerLength?> RotationZ
        {
            get { return rotationZ; }
            set
            {
                rotationZ = value;
                OnPropertyChanged(nameof(RotationZ));
            }
        }
        #endregion

        private Guid? parentId;
        public Guid? ParentId
        {
            get { return parentId; }
            set
            {
                parentId = value;
                OnPropertyChanged(nameof(ParentId));
            }
        }

        public bool Equals(RelConnectsSurfaceEdge other)
        {
            // Passing true makes the private overload do the reference check itself, which the
            // object override has already done before it delegates.
            return Equals(other, true);
        }

        public override bool Equals(object obj)
        {
            // Because the reference check runs here, the typed call below passes false so it is
            // not repeated.
            if (CheckObjectReference(obj))
                return true;

            // A null or differently typed obj becomes null through as, which makes the result
            // false.
            var objAsExplicitBoundary = obj as RelConnectsSurfaceEdge;

            return (objAsExplicitBoundary != null) &&
                   Equals(objAsExplicitBoundary, false);
        }

        private bool Equals(RelConnectsSurfaceEdge other, bool checkReference)
        {
            if (checkReference && CheckObjectReference(other))
                return true;

            // Relative points use exact Nullable equality: two nulls match, one null does not, and
            // 0.5 differs from 0.5000001. Absolute points match within 1e-05 in the left value's
            // unit, so 2.000004 m equals 2 m but 2.00002 m does not. Because && binds tighter than
            // ||, each parenthesised pair reads as "both present and close, or both absent".
            // Member2D, the constraints and ParentId go through static object.Equals, so two nulls
            // count as equal.
            if (base.Equals(other) &&
                Equals(Member2D, other.Member2D) &&
                Edge == other.Edge &&
                CoordinateDefinition == other.CoordinateDefinition &&
                Origin == other.Origin &&
                StartPointRelative.Equals(other.StartPointRelative) &&
                EndPointRelative.Equals(other.EndPointRelative) &&
                (StartPointAbsolute.HasValue && other.StartPointAbsolute.HasValue && StartPointAbsolute.Value.Equals(other.StartPointAbsolute.Value, 1e-05, ComparisonType.Absolute) ||
                 !StartPointAbsolute.HasValue && !other.StartPointAbsolute.HasValue) &&
                (EndPointAbsolute.HasValue && other.EndPointAbsolute.HasValue && EndPointAbsolute.Value.Equals(other.EndPointAbsolute.Value, 1e-05, ComparisonType.Absolute) ||
                !EndPointAbsolute.HasValue && !other.EndPointAbsolute.HasValue) &&
                Equals(TranslationX, other.TranslationX) &&
                Equals(TranslationY, other.TranslationY) &&
                Equals(TranslationZ, other.TranslationZ) &&
                Equals(RotationX, other.RotationX) &&
                Equals(RotationY, other.RotationY) &&
                Equals(RotationZ, other.RotationZ) &&
                Equals(ParentId, other.ParentId))
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Only base state feeds the hash, so the hash does not change when properties here
            // change, and objects that differ only in these fields share a hash.
            return base.GetHashCode();
        }
    }
}
