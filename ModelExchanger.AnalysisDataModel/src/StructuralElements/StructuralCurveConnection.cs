/*
 * Models a structural connection attached either to a curve member or to a curve member rib.
 * Besides that reference, it stores a coordinate system and definition, an origin, start and end
 * points as relative values and optional absolute lengths, six translation and rotation
 * constraints, and an optional parent id. Every setter stores its value and then raises
 * OnPropertyChanged. The boundary node condition is not stored but derived from the object on each
 * read. Equality compares every stored field, with a tolerance on absolute lengths, while the hash
 * comes from the base object alone.
 */
using System;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Subtypes;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.StructuralElements
{
    /// <summary>
    /// The IHasBoundaryNodeCondition contract is met by the computed Type property, not by a
    /// backing field.
    /// </summary>
    public sealed class StructuralCurveConnection :
        StructuralAnalysisObjectBase, IEquatable<StructuralCurveConnection>,
        IHasBoundaryNodeCondition<Pressure?, RotationalStiffnessPerLength?>,
        IStructuralElementAnalysisObject, IHasTranslationConstraints<Pressure?>,
        IHasRotationalConstraints<RotationalStiffnessPerLength?>,
        IHasCoordinateDefinition, IHasParentId
    {
        /// <summary>
        /// Leaves both Member and MemberRib null and skips the guards the public constructors
        /// apply, while field initializers still set relative points 0 and 1 and Rigid constraints.
        /// </summary>
        private StructuralCurveConnection()
        {
        }

        /// <summary>
        /// Initializes a new instance of a <see cref="StructuralCurveConnection"/> object.
        /// </summary>
        public StructuralCurveConnection(Guid id, string name, StructuralCurveMember member)
            : base(id, name)
        {
           // Guard.IsNotNull hands back the argument it checked, so the check and the assignment
           // share one statement.
           Member = Guard.IsNotNull(member, nameof(member));
           // Clearing MemberRib explicitly leaves only Member set. The assignment still runs the
           // setter, so a MemberRib notification fires during construction.
           MemberRib = null;
        }
        /// <summary>
        /// Initializes a new instance of a <see cref="StructuralCurveConnection"/> object.
        /// </summary>
        public StructuralCurveConnection(Guid id, string name, StructuralCurveMemberRib rib)
            : base(id, name)
        {
            // Mirrors the member constructor: the rib is required and Member is cleared, so the
            // new instance refers only to the rib.
            MemberRib = Guard.IsNotNull(rib, nameof(rib));
            Member = null;
        }

        private StructuralCurveMember member;
        public StructuralCurveMember Member
        {
            get { return member; }
            // The internal setter lets code in this assembly replace the member after
            // construction. It has no null check and does not clear MemberRib, so after such a
            // change both references or neither may be set.
            internal set
            {
                member = value;
                OnPropertyChanged(nameof(Member));
            }
        }
        private StructuralCurveMemberRib memberRib;
        public StructuralCurveMemberRib MemberRib
        {
            get { return memberRib; }
            internal set
            {
                memberRib = value;
                OnPropertyChanged(nameof(MemberRib));
            }
        }

        private CoordinateSystem coordinateSystem;
        public CoordinateSystem CoordinateSystem
        {
            get { return coordinateSystem; }
            set
            {
                coordinateSystem = value;
                OnPropertyChanged(nameof(CoordinateSystem));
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
        /// This default of 0 and the end default of 1 give a fresh connection the relative span 0
        /// to 1. No setter checks the range or the order of start and end.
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
        /// Absolute points start as null and are kept apart from the relative values, and nothing
        /// keeps the two consistent.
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

        /// <summary>
        /// Computed anew on each read by the DetermineBoundaryNodeCondition extension on this
        /// instance. It has no backing field, raises no notification of its own and is not compared
        /// in Equals.
        /// </summary>
        public BoundaryNodeCondition Type
        {
            get { return this.DetermineBoundaryNodeCondition(); }
        }

        /// <summary>
        /// Each constraint gets its own instance, with type Rigid and a null stiffness value.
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

        public bool Equals(StructuralCurveConnection other)
        {
            // Passing true makes the private overload do the reference check that the object
            // override runs before it delegates.
            return Equals(other, true);
        }

        public override bool Equals(object obj)
        {
            // The reference check has already run here, so the typed call below passes false and
            // skips it.
            if (CheckObjectReference(obj))
                return true;
            // A null or differently typed obj becomes null through as, and the method returns
            // false.
            var objAsStructuralCurveConnection = obj as StructuralCurveConnection;

            return (objAsStructuralCurveConnection != null) &&
                   Equals(objAsStructuralCurveConnection, false);
        }

        private bool Equals(StructuralCurveConnection other, bool checkReference)
        {
            if (checkReference && CheckObjectReference(other))
                return true;

            // Member and MemberRib are both compared. For instances built by the public
            // constructors, a member connection therefore never equals a rib connection, since
            // each has null where the other has a reference. Relative points need exact equality,
            // while absolute points match within 1e-05 in the left value's unit, so 3.000004 m
            // equals 3 m. Two nulls match in every nullable comparison, including the grouped
            // absolute checks, where && binds tighter than ||.
            if (base.Equals(other) &&
                Equals(Member, other.Member) &&
                Equals(MemberRib, other.MemberRib) &&
                CoordinateSystem == other.CoordinateSystem &&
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
            // The hash uses only base state, so it stays the same when properties here change, and
            // connections that differ only in these fields share a hash.
            return base.GetHashCode();
        }
    }
}
