/*
 * Models a rigid link between exactly two point connections, together with a hinges position and
 * six translation and rotation constraints that all default to rigid. The constructor enforces a
 * non-null list of exactly two nodes. `Nodes` and the internal `SetNodes` accept any list without
 * checking it. Every setter raises a change notification with its property name. Equality compares
 * the node lists element by element in order, along with the hinges position, each constraint and
 * the derived `Type`, while the hash code comes from the base object alone.
 */
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Subtypes;
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.StructuralElements
{
    /// <summary>
    /// The point connection condition that links
    /// two nodes in a rigid way.
    /// </summary>
    public sealed
        class RelConnectsRigidLink :
        StructuralAnalysisObjectBase, IHasBoundaryNodeCondition<ForcePerLength?, Force?, RotationalStiffness?, Torque?>,
        IEquatable<RelConnectsRigidLink>
    {
        #region Fields

        /// <summary>
        /// Starts as an empty list, so an instance built by the serialization constructor has zero
        /// nodes until `Nodes` or `SetNodes` assigns a list.
        /// </summary>
        private IReadOnlyList<StructuralPointConnection> _nodes = new List<StructuralPointConnection>();
        /// <summary>
        /// Left at the enum's default value unless the setter is called; the constructor does not
        /// set it.
        /// </summary>
        private HingesPosition _hingesPosition;

        /// <summary>
        /// Each constraint starts as `ConstraintType.Rigid` with both value arguments null, so a
        /// new link is rigid in all six directions.
        /// </summary>
        private Constraint<ForcePerLength?, Force?> _translation_X = new Constraint<ForcePerLength?, Force?>(ConstraintType.Rigid, null, null);
        private Constraint<ForcePerLength?, Force?> _translation_Y = new Constraint<ForcePerLength?, Force?>(ConstraintType.Rigid, null, null);
        private Constraint<ForcePerLength?, Force?> _translation_Z = new Constraint<ForcePerLength?, Force?>(ConstraintType.Rigid, null, null);
        private Constraint<RotationalStiffness?, Torque?> _rotation_X = new Constraint<RotationalStiffness?, Torque?>(ConstraintType.Rigid, null, null);
        private Constraint<RotationalStiffness?, Torque?> _rotation_Y = new Constraint<RotationalStiffness?, Torque?>(ConstraintType.Rigid, null, null);
        private Constraint<RotationalStiffness?, Torque?> _rotation_Z = new Constraint<RotationalStiffness?, Torque?>(ConstraintType.Rigid, null, null);

        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="RelConnectsRigidLink"/> class. Needed for Serialization.
        /// </summary>
        private RelConnectsRigidLink()
        {
        }

        public RelConnectsRigidLink(Guid id, string name, IReadOnlyList<StructuralPointConnection> nodes) : base(id, name)
        {
            // Null is rejected before the count check, so the count check never receives a null
            // list.
            Guard.IsNotNull(nodes, nameof(nodes));
            // For example, a list of one or three nodes fails here; only a list of exactly two
            // passes.
            Guard.HasExactlyNElements(nodes, 2, nameof(nodes));

            // The list reference is stored as given, not copied, and assigning it through the
            // property raises a change notification.
            Nodes = nodes;
        }

        /// <summary>
        /// Gets or sets the linked nodes.
        /// </summary>
        /// <value>
        /// The linked nodes.
        /// </value>
        public IReadOnlyList<StructuralPointConnection> Nodes
        {
            get => _nodes;
            // No null or count check runs here, so the two-node rule holds only for lists passed
            // to the constructor.
            set
            {
                _nodes = value;
                OnPropertyChanged(nameof(Nodes));
            }
        }

        /// <summary>
        /// Delegates to the public setter, so callers inside the assembly get the same change
        /// notification and the same lack of checks.
        /// </summary>
        internal void SetNodes(IReadOnlyList<StructuralPointConnection> nodes)
        {
            Nodes = nodes;
        }

        /// <summary>
        /// Gets or sets the hinges position.
        /// </summary>
        /// <value>
        /// The hinges position.
        /// </value>
        public HingesPosition HingesPosition
        {
            get => _hingesPosition;
            set
            {
                _hingesPosition = value;
                OnPropertyChanged(nameof(HingesPosition));
            }
        }


        /// <summary>
        /// Gets or sets the translation x.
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
        /// Gets or sets the translation y.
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
        /// Gets or sets the translation z.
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
        /// Gets or sets the rotation x.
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
        /// Gets or sets the rotation y.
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
        /// Gets or sets the rotation z.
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

        /// <summary>
        /// Derived from the current constraints on each read, and recomputed on both sides whenever
        /// `Equals` compares `Type`.
        /// </summary>
        public BoundaryNodeCondition Type => this.DetermineBoundaryNodeCondition();

        public bool Equals(RelConnectsRigidLink other)
        {
            return Equals(other, true);
        }

        public override bool Equals(object obj)
        {
            // If `CheckObjectReference` returns true, the result is true immediately. Otherwise
            // the pattern match and the field comparison run with the reference check skipped.
            return CheckObjectReference(obj) || obj is RelConnectsRigidLink n && Equals(n, false);
        }

        private bool Equals(RelConnectsRigidLink other, bool checkReference)
        {
            if (checkReference && CheckObjectReference(other)) return true;
            // `SequenceEqual` is order-sensitive: nodes `[A, B]` and `[B, A]` make two links
            // unequal even though they join the same points.
            return base.Equals(other) && Nodes.SequenceEqual(other.Nodes) &&
                   HingesPosition == other.HingesPosition &&
                   Equals(TranslationX, other.TranslationX) && Equals(TranslationY, other.TranslationY) &&
                   Equals(TranslationZ, other.TranslationZ) && Equals(RotationX, other.RotationX) &&
                   Equals(RotationY, other.RotationY) && Equals(RotationZ, other.RotationZ) &&
                   Type == other.Type;
        }

        /// <summary>
        /// Only the base hash is used, so links that differ in nodes, hinges or constraints can
        /// share a hash code and are told apart by `Equals`.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
