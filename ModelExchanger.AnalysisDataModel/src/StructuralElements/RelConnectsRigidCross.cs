/*
 * Models a rigid connection between two curve members, one master and one slave, with an optional
 * parent id and six constraints (three translations, three rotations). The constructor checks that
 * the two members are distinct and non-null, then assigns them through the properties. Every
 * property setter stores the value and raises a change notification under the property's own name.
 * The boundary condition `Type` is recomputed from the constraints by an extension method each
 * time it is read. Equality compares the base object, both members, the parent id and all six
 * constraints, while the hash code comes from the base object alone.
 */
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Subtypes;
using System;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.StructuralElements
{
    public sealed class RelConnectsRigidCross :
        StructuralAnalysisObjectBase, IEquatable<RelConnectsRigidCross>, IHasBoundaryNodeCondition<ForcePerLength?, Force?, RotationalStiffness?, Torque?>, IHasParentId
    {
        #region Fields

        /// <summary>
        /// Assigned through `Member1DMaster`, so a change notification is already raised while the
        /// object is being constructed.
        /// </summary>
        private StructuralCurveMember _member1DMaster;
        private StructuralCurveMember _member1DSlave;
        /// <summary>
        /// Stays null unless assigned, and `Equals` compares it like the other members, so two
        /// connections that differ only in parent id are not equal.
        /// </summary>
        private Guid? _parentId;
        /// <summary>
        /// All six constraints start as `ConstraintType.Rigid` with both value arguments null, so a
        /// new connection is fully rigid until a setter replaces one. The private serialization
        /// constructor keeps these same defaults.
        /// </summary>
        private Constraint<ForcePerLength?, Force?> _translation_X = new Constraint<ForcePerLength?, Force?>(ConstraintType.Rigid, null, null);
        private Constraint<ForcePerLength?, Force?> _translation_Y = new Constraint<ForcePerLength?, Force?>(ConstraintType.Rigid, null, null);
        private Constraint<ForcePerLength?, Force?> _translation_Z = new Constraint<ForcePerLength?, Force?>(ConstraintType.Rigid, null, null);
        private Constraint<RotationalStiffness?, Torque?> _rotation_X = new Constraint<RotationalStiffness?, Torque?>(ConstraintType.Rigid, null, null);
        private Constraint<RotationalStiffness?, Torque?> _rotation_Y = new Constraint<RotationalStiffness?, Torque?>(ConstraintType.Rigid, null, null);
        private Constraint<RotationalStiffness?, Torque?> _rotation_Z = new Constraint<RotationalStiffness?, Torque?>(ConstraintType.Rigid, null, null);

        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="RelConnectsRigidCross"/> class. Needed for Serialization.
        /// </summary>
        private RelConnectsRigidCross()
        {
        }

        public RelConnectsRigidCross(Guid id, string name, StructuralCurveMember member1DMaster, StructuralCurveMember member1DSlave)
            : base(id, name)
        {
            // The distinctness check runs before either null check, so passing the same instance
            // twice fails on this line.
            Guard.AreNotSame(member1DMaster, member1DSlave, nameof(member1DMaster), nameof(member1DSlave));

            // `Guard.IsNotNull` returns the checked argument, which is stored through the property
            // setter rather than written to the field directly.
            Member1DMaster = Guard.IsNotNull(member1DMaster, nameof(member1DMaster));
            Member1DSlave = Guard.IsNotNull(member1DSlave, nameof(member1DSlave));
        }

        /// <summary>
        /// The master structural curve member
        /// </summary>
        /// <value>
        /// Represents the Member1DMaster property.
        /// </value>
        public StructuralCurveMember Member1DMaster
        {
            get => _member1DMaster;

            // The setter applies no guard, so the constructor's non-null and distinct-member
            // checks do not apply to later assignments.
            set
            {
                _member1DMaster = value;

                OnPropertyChanged(nameof(Member1DMaster));
            }
        }

        /// <summary>
        /// The slave structural curve member
        /// </summary>
        /// <value>
        /// Represents the Member1DSlave property.
        /// </value>
        public StructuralCurveMember Member1DSlave
        {
            get => _member1DSlave;

            set
            {
                _member1DSlave = value;

                OnPropertyChanged(nameof(Member1DSlave));
            }
        }

        /// <summary>
        /// Gets or sets the parent identifier.
        /// </summary>
        /// <value>
        /// The parent identifier.
        /// </value>
        public Guid? ParentId
        {
            get => _parentId;
            set
            {
                _parentId = value;
                OnPropertyChanged(nameof(ParentId));

            }
        }


        /// <summary>
        /// Computed on each read from the current six constraints and never stored. No change
        /// notification is raised for `Type` when a constraint setter runs, only for that
        /// constraint's own name.
        /// </summary>
        public BoundaryNodeCondition Type => this.DetermineBoundaryNodeCondition();

        /// <summary>
        /// Gets or sets the translation node constraint X.
        /// </summary>
        public Constraint<ForcePerLength?, Force?> TranslationX
        {
            get => _translation_X;

            set
            {
                _translation_X = value;

                OnPropertyChanged(nameof(TranslationX));
            }
        }

        /// <summary>
        /// Gets or sets the translation node constraint Y.
        /// </summary>
        public Constraint<ForcePerLength?, Force?> TranslationY
        {
            get => _translation_Y;

            set
            {
                _translation_Y = value;

                OnPropertyChanged(nameof(TranslationY));
            }
        }

        /// <summary>
        /// Gets or sets the translation node constraint Z.
        /// </summary>
        public Constraint<ForcePerLength?, Force?> TranslationZ
        {
            get => _translation_Z;

            set
            {
                _translation_Z = value;

                OnPropertyChanged(nameof(TranslationZ));
            }
        }

        /// <summary>
        /// Gets or sets the rotation node constraint X.
        /// </summary>
        public Constraint<RotationalStiffness?, Torque?> RotationX
        {
            get => _rotation_X;

            set
            {
                _rotation_X = value;

                OnPropertyChanged(nameof(RotationX));
            }
        }

        /// <summary>
        /// Gets or sets the rotation node constraint Y.
        /// </summary>
        public Constraint<RotationalStiffness?, Torque?> RotationY
        {
            get => _rotation_Y;

            set
            {
                _rotation_Y = value;

                OnPropertyChanged(nameof(RotationY));
            }
        }

        /// <summary>
        /// Gets or sets the rotation node constraint Z.
        /// </summary>
        public Constraint<RotationalStiffness?, Torque?> RotationZ
        {
            get => _rotation_Z;

            set
            {
                _rotation_Z = value;

                OnPropertyChanged(nameof(RotationZ));
            }
        }

        public bool Equals(RelConnectsRigidCross other)
        {
            // Passes true so the reference check runs here; the object overload has already run it
            // itself.
            return Equals(other, true);
        }

        public override bool Equals(object obj)
        {
            // If `CheckObjectReference` returns true, the result is true without comparing any
            // fields. Otherwise the cast must yield a `RelConnectsRigidCross`, and the field
            // comparison runs with the reference check skipped because it was just done.
            return CheckObjectReference(obj) || ((obj as RelConnectsRigidCross) is { } n && Equals(n, false));
        }

        private bool Equals(RelConnectsRigidCross other, bool checkReference)
        {
            if (checkReference && CheckObjectReference(other)) return true;
            // `&&` short-circuits left to right: the base comparison runs first, and the
            // comparison stops at the first field that differs.
            return base.Equals(other) && Equals(Member1DMaster, other.Member1DMaster) &&
                   Equals(Member1DSlave, other.Member1DSlave) && Equals(ParentId, other.ParentId) &&
                   Equals(TranslationX, other.TranslationX) && Equals(TranslationY, other.TranslationY) &&
                   Equals(TranslationZ, other.TranslationZ) && Equals(RotationX, other.RotationX) &&
                   Equals(RotationY, other.RotationY) && Equals(RotationZ, other.RotationZ);
        }

        /// <summary>
        /// The hash ignores the members, parent id and constraints. Connections that differ only in
        /// those fields share a hash code and are told apart only by `Equals`.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
