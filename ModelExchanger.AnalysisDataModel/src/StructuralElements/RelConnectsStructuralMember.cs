using System;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Interfaces;
using UnitsNet;
using Constraint = ModelExchanger.AnalysisDataModel.Subtypes.Constraint<UnitsNet.ForcePerLength?>;
using RotationalConstraint = ModelExchanger.AnalysisDataModel.Subtypes.Constraint<UnitsNet.RotationalStiffness?>;
using ModelExchanger.AnalysisDataModel.Enums;
//Connection of the member to a line support at a specified position or a rigid loading (rigid body of members), for example rigid arm, rigid diagonal.

namespace ModelExchanger.AnalysisDataModel.StructuralElements
{
    /// <summary>
    /// Represents a connection of a single curve member to a support, with six constraints along
    /// the member's local axes. Each constraint starts rigid with no stiffness value.
    /// </summary>
    public sealed class RelConnectsStructuralMember : StructuralAnalysisObjectBase, IEquatable<RelConnectsStructuralMember>, IStructuralElementAnalysisObject, IHasTranslationConstraints<ForcePerLength?>, IHasRotationalConstraints<RotationalStiffness?>, IHasParentId
    {
        #region Constructor

        // for json only
        private RelConnectsStructuralMember()
        {
        }

        /// <summary>
        /// New object defining structural curve member connection to support.
        /// </summary>
        /// <param name="id">A reference to unique id.</param>
        /// <param name="name">Name of the member.</param>
        /// <param name="member">A member which is connected.</param>
        public RelConnectsStructuralMember(Guid id, string name, StructuralCurveMember member)
            : base(id, name)
        {
            // Guard.IsNotNull returns its argument, so the check and the assignment happen in one
            // step. The public setter later accepts null without any check.
            Member = Guard.IsNotNull(member, nameof(member));
        }

        #endregion Constructor

        #region Properties

        private StructuralCurveMember _member;

        /// <summary>
        /// A member which is connected to support.
        /// </summary>
        public StructuralCurveMember Member
        {
            get { return _member; }
            set
            {
                _member = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Left at the enum's default until it is set. Equality compares it with ==, so two unset
        /// positions match.
        /// </summary>
        private Position _position;

        /// <summary>
        /// Definition of position of a member to support.
        /// </summary>
        public Position Position
        {
            get { return _position; }
            set
            {
                _position = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// These aliased constraints take only one value, the stiffness, unlike the two-value form
        /// used by the rigid member connection. Null is the value used for the Rigid type.
        /// </summary>
        private Constraint _translationX = new Constraint(ConstraintType.Rigid, null);

        /// <summary>
        /// Translational  constraint along local x axis.
        /// </summary>
        public Constraint TranslationX
        {
            get { return _translationX; }
            set
            {
                _translationX = value;
                OnPropertyChanged();
            }
        }

        private Constraint _translationY = new Constraint(ConstraintType.Rigid, null);

        /// <summary>
        /// Translational  constraint along local y axis.
        /// </summary>
        public Constraint TranslationY
        {
            get { return _translationY; }
            set
            {
                _translationY = value;
                OnPropertyChanged();
            }
        }

        private Constraint _translationZ = new Constraint(ConstraintType.Rigid, null);

        /// <summary>
        /// Translational  constraint along local z axis.
        /// </summary>
        public Constraint TranslationZ
        {
            get { return _translationZ; }
            set
            {
                _translationZ = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Rotational constraints use RotationalStiffness, not a per-length stiffness. This matches
        /// the rotational-constraints interface declared on the class.
        /// </summary>
        private RotationalConstraint _rotationX = new RotationalConstraint(ConstraintType.Rigid, null);

        /// <summary>
        /// Rotational  constraint along local x axis.
        /// </summary>
        public RotationalConstraint RotationX
        {
            get { return _rotationX; }
            set
            {
                _rotationX = value;
                OnPropertyChanged();
            }
        }

        private RotationalConstraint _rotationY = new RotationalConstraint(ConstraintType.Rigid, null);

        /// <summary>
        /// Rotational  constraint along local y axis.
        /// </summary>
        public RotationalConstraint RotationY
        {
            get { return _rotationY; }
            set
            {
                _rotationY = value;
                OnPropertyChanged();
            }
        }

        private RotationalConstraint _rotationZ = new RotationalConstraint(ConstraintType.Rigid, null);

        /// <summary>
        /// Rotational  constraint along local z axis.
        /// </summary>
        public RotationalConstraint RotationZ
        {
            get { return _rotationZ; }
            set
            {
                _rotationZ = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Null means no defining parent member is recorded. Two connections with no parent compare
        /// as equal.
        /// </summary>
        private Guid? _parentId;

        /// <summary>
        ///  Property for structural member which is defining a member connection.
        /// </summary>
        public Guid? ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                OnPropertyChanged();
            }
        }

        #endregion Properties

        #region IEquatable<RelConnectsStructuralMember>

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the other parameter; otherwise, false.
        /// </returns>
        public bool Equals(RelConnectsStructuralMember other)
        {
            return Equals(other, true);
        }

        public override bool Equals(object obj)
        {
            if (CheckObjectReference(obj))
                return true;
            // Only exact RelConnectsStructuralMember instances can match. Nothing of another type
            // is ever equal.
            return obj is RelConnectsStructuralMember other && Equals(other, false);
        }

        private bool Equals(RelConnectsStructuralMember other, bool checkReference)
        {
            if (checkReference && CheckObjectReference(other))
                return true;

            // The base comparison runs first, so differing base state short-circuits before any
            // connection fields are compared. Member is compared with its own Equals, not by
            // reference.
            return base.Equals(other) &&
                   Equals(Member, other.Member) &&
                   Position == other.Position &&
                   Equals(TranslationX, other.TranslationX) &&
                   Equals(TranslationY, other.TranslationY) &&
                   Equals(TranslationZ, other.TranslationZ) &&
                   Equals(RotationX, other.RotationX) &&
                   Equals(RotationY, other.RotationY) &&
                   Equals(RotationZ, other.RotationZ) &&
                   Equals(ParentId, other.ParentId);
        }

        /// <summary>
        /// Uses only the base hash, the same as the rigid member connection. Equality therefore
        /// implies equal hashes, but mutating connection fields does not change the hash.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion IEquatable<RelConnectsStructuralMember>
    }
}
