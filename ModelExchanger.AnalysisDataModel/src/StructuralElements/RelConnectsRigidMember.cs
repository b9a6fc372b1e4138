using System;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Subtypes;
using UnitsNet;
//Rigid connection between members.
namespace ModelExchanger.AnalysisDataModel.StructuralElements
{
    /// <summary>
    /// Represents a rigid link between a point connection and one or two surface or curve members.
    /// All six constraints start rigid, so a new instance fully fixes every degree of freedom until
    /// a constraint is replaced.
    /// </summary>
    public sealed class RelConnectsRigidMember : StructuralAnalysisObjectBase, IHasBoundaryNodeCondition<Pressure?, ForcePerLength?, RotationalStiffnessPerLength?, TorquePerLength?>, IEquatable<RelConnectsRigidMember>
    {
        #region Constructor

        // for json only
        private RelConnectsRigidMember()
        {
        }

        /// <summary>
        /// Public path for a node on one external edge of one surface. The second surface, both
        /// internal edges and both curve members stay null.
        /// </summary>
        public RelConnectsRigidMember(Guid id,string name, StructuralPointConnection node, StructuralSurfaceMember surface, int edge)
            : this(id, name, node, surface, null, edge, null, null, null, null, null)
        {
            // The guards run only after the chained constructor has already assigned the
            // properties. A null node or surface therefore throws from here, but the assignments
            // have already happened.
            Guard.IsNotNull(node, nameof(node));
            Guard.IsNotNull(surface, nameof(surface));
            // The edge must be a valid zero-based index into surface.Edges. For example, with 4
            // edges the allowed range is 0 to 3. An empty Edges list leaves no value that can
            // pass.
            Guard.IsInRange(edge, 0, surface.Edges.Count - 1, nameof(edge));
        }

        /// <summary>
        /// Public path for a node on an internal edge of a surface.
        /// </summary>
        public RelConnectsRigidMember(Guid id, string name, StructuralPointConnection node, StructuralSurfaceMember surface, StructuralCurveEdge internalEdge)
            : this(id, name, node, surface, null, null, null, internalEdge)
        {
            Guard.IsNotNull(node, nameof(node));
            Guard.IsNotNull(surface, nameof(surface));
            Guard.IsNotNull(internalEdge, nameof(internalEdge));
        }

        /// <summary>
        /// Public path for a node on a curve member.
        /// </summary>
        public RelConnectsRigidMember(Guid id, string name, StructuralPointConnection node, StructuralCurveMember beam)
            : this(id, name, node, beamFirst: beam)
        {
            Guard.IsNotNull(node, nameof(node));
            Guard.IsNotNull(beam, nameof(beam));
        }

        /// <summary>
        /// Public path for a curve member on one external edge of one surface; the edge index is
        /// checked like in the node-and-edge constructor.
        /// </summary>
        public RelConnectsRigidMember(Guid id, string name, StructuralCurveMember beam, StructuralSurfaceMember surface, int edge)
            : this(id, name, null, surface, null, edge, beamFirst: beam)
        {
            Guard.IsNotNull(beam, nameof(beam));
            Guard.IsNotNull(surface, nameof(surface));
            Guard.IsInRange(edge, 0, surface.Edges.Count - 1, nameof(edge));
        }

        /// <summary>
        /// Public path for a curve member on an internal edge of a surface.
        /// </summary>
        public RelConnectsRigidMember(Guid id, string name, StructuralCurveMember beam, StructuralSurfaceMember surface, StructuralCurveEdge internalEdge)
            : this(id, name, null, surface, null, null, null, internalEdge, beamFirst: beam)
        {
            Guard.IsNotNull(beam, nameof(beam));
            Guard.IsNotNull(surface, nameof(surface));
            Guard.IsNotNull(internalEdge, nameof(internalEdge));
        }

        /// <summary>
        /// Public path for an external edge of the first surface and an internal edge of the
        /// second; the internal edge is stored as the second one.
        /// </summary>
        public RelConnectsRigidMember(Guid id, string name, StructuralSurfaceMember surfaceFirst, int edgeFirst, StructuralSurfaceMember surfaceSecond, StructuralCurveEdge internalEdgeSecond)
            : this(id, name, null, surfaceFirst, surfaceSecond, edgeFirst, null, null, internalEdgeSecond)
        {
            Guard.IsNotNull(surfaceFirst, nameof(surfaceFirst));
            Guard.IsNotNull(surfaceSecond, nameof(surfaceSecond));
            Guard.IsNotNull(internalEdgeSecond, nameof(internalEdgeSecond));
            Guard.IsInRange(edgeFirst, 0, surfaceFirst.Edges.Count - 1, nameof(edgeFirst));
        }

        /// <summary>
        /// Public path for two external edges of two surfaces.
        /// </summary>
        public RelConnectsRigidMember(Guid id, string name, StructuralSurfaceMember surfaceFirst, int edgeFirst, StructuralSurfaceMember surfaceSecond, int edgeSecond)
            : this(id, name, null, surfaceFirst, surfaceSecond, edgeFirst, edgeSecond)
        {
            Guard.IsNotNull(surfaceFirst, nameof(surfaceFirst));
            Guard.IsNotNull(surfaceSecond, nameof(surfaceSecond));
            Guard.IsInRange(edgeFirst, 0, surfaceFirst.Edges.Count - 1, nameof(edgeFirst));
            Guard.IsInRange(edgeSecond, 0, surfaceSecond.Edges.Count - 1, nameof(edgeSecond));
        }

        /// <summary>
        /// Public path for two internal edges of two surfaces.
        /// </summary>
        public RelConnectsRigidMember(Guid id, string name, StructuralSurfaceMember surfaceFirst, StructuralCurveEdge internalEdgeFirst, StructuralSurfaceMember surfaceSecond, StructuralCurveEdge internalEdgeSecond)
            : this(id, name, null, surfaceFirst, surfaceSecond, null, null, internalEdgeFirst, internalEdgeSecond)
        {
            Guard.IsNotNull(surfaceFirst, nameof(surfaceFirst));
            Guard.IsNotNull(surfaceSecond, nameof(surfaceSecond));
            Guard.IsNotNull(internalEdgeFirst, nameof(internalEdgeFirst));
            Guard.IsNotNull(internalEdgeSecond, nameof(internalEdgeSecond));
        }

        /// <summary>
        /// Public path for two curve members.
        /// </summary>
        public RelConnectsRigidMember(Guid id, string name, StructuralCurveMember beamFirst, StructuralCurveMember beamSecond)
            : this(id, name, null, beamFirst: beamFirst, beamSecond: beamSecond)
        {
            Guard.IsNotNull(beamFirst, nameof(beamFirst));
            Guard.IsNotNull(beamSecond, nameof(beamSecond));
        }

        /// <summary>
        /// All optional references default to null and all edge indexes to no value. This
        /// constructor performs no validation, so callers must uphold any pairing rules between
        /// surface, edge and curve member themselves.
        /// </summary>
        private RelConnectsRigidMember(Guid id, string name, StructuralPointConnection node = null, StructuralSurfaceMember surfaceFirst = null, StructuralSurfaceMember surfaceSecond = null,
            int? edgeFirst = null, int? edgeSecond = null, StructuralCurveEdge internalEdgeFirst = null, StructuralCurveEdge internalEdgeSecond = null, StructuralCurveMember beamFirst = null, StructuralCurveMember beamSecond = null)
            : base(id, name)
        {
            Node = node;
            Member2DFirst = surfaceFirst;
            Member2DSecond = surfaceSecond;
            EdgeFirst = edgeFirst;
            EdgeSecond = edgeSecond;
            InternalEdgeFirst = internalEdgeFirst;
            InternalEdgeSecond = internalEdgeSecond;
            Member1DFirst = beamFirst;
            Member1DSecond = beamSecond;
        }

        #endregion Constructor

        #region Properties

        private StructuralPointConnection _node;

        /// <summary>
        /// Reference to structural point connection.
        /// </summary>
        public StructuralPointConnection Node
        {
            get { return _node; }
            set
            {
                _node = value;
                OnPropertyChanged();
            }
        }

        private StructuralSurfaceMember _member2DFirst;

        /// <summary>
        /// Reference to structural surface member on which node is located. I f null, on structural curve member shall be defined. 
        /// </summary>
        public StructuralSurfaceMember Member2DFirst
        {
            get { return _member2DFirst; }
            set
            {
                _member2DFirst = value;
                OnPropertyChanged();
            }
        }

        private StructuralSurfaceMember _member2DSecond;

        /// <summary>
        ///  Reference to structural surface member on which node is located. I f null, on structural curve member shall be defined. 
        /// </summary>
        public StructuralSurfaceMember Member2DSecond
        {
            get { return _member2DSecond; }
            set
            {
                _member2DSecond = value;
                OnPropertyChanged();
            }
        }

        private int? _edgeFirst;

        /// <summary>
        ///  External edge index of the issue
        /// </summary>
        public int? EdgeFirst
        {
            get { return _edgeFirst; }
            set
            {
                _edgeFirst = value;
                OnPropertyChanged();
            }
        }

        private int? _edgeSecond;

        /// <summary>
        /// External edge index of the issue
        /// </summary>
        public int? EdgeSecond
        {
            get { return _edgeSecond; }
            set
            {
                _edgeSecond = value;
                OnPropertyChanged();
            }
        }

        private StructuralCurveEdge _internalEdgeFirst;

        /// <summary>
        ///  Internal edge of the issue 
        /// </summary>
        public StructuralCurveEdge InternalEdgeFirst
        {
            get { return _internalEdgeFirst; }
            set
            {
                _internalEdgeFirst = value;
                OnPropertyChanged();
            }
        }

        private StructuralCurveEdge _internalEdgeSecond;
        /// <summary>
        ///  Internal edge of the issue 
        /// </summary>
        public StructuralCurveEdge InternalEdgeSecond
        {
            get { return _internalEdgeSecond; }
            set
            {
                _internalEdgeSecond = value;
                OnPropertyChanged();
            }
        }

        private StructuralCurveMember _member1DFirst;

        /// <summary>
        /// Reference to structural curve member on which node is located. It is null when node is positioned on the surface 
        /// member. Otherwise, node is positioned on the curve member. It can have value here for Nodes.
        /// </summary>
        public StructuralCurveMember Member1DFirst
        {
            get { return _member1DFirst; }
            set
            {
                _member1DFirst = value;
                OnPropertyChanged();
            }
        }

        private StructuralCurveMember _member1DSecond;

        /// <summary>
        /// Reference to structural curve member on which node is located. It is null when node is positioned on the surface 
        /// member. Otherwise, node is positioned on the curve member. It can have value here for Nodes.
        /// </summary>
        public StructuralCurveMember Member1DSecond
        {
            get { return _member1DSecond; }
            set
            {
                _member1DSecond = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Defines the boundary condition.
        /// </summary>
        public BoundaryNodeCondition Type => this.DetermineBoundaryNodeCondition();

        /// <summary>
        /// Rigid with both values null. The null stiffness and capacity are meaningful only for
        /// non-rigid constraint types.
        /// </summary>
        private Constraint<Pressure?, ForcePerLength?> _translationX = new Constraint<Pressure?, ForcePerLength?>(ConstraintType.Rigid, null, null);

        /// <summary>
        /// Translational constraint along X axis.
        /// </summary>
        public Constraint<Pressure?, ForcePerLength?> TranslationX
        {
            get { return _translationX; }
            set
            {
                _translationX = value;
                OnPropertyChanged();
            }
        }

        private Constraint<Pressure?, ForcePerLength?> _translationY = new Constraint<Pressure?, ForcePerLength?>(ConstraintType.Rigid, null, null);

        /// <summary>
        /// Translational constraint along Y axis.
        /// </summary>
        public Constraint<Pressure?, ForcePerLength?> TranslationY
        {
            get { return _translationY; }
            set
            {
                _translationY = value;
                OnPropertyChanged();
            }
        }

        private Constraint<Pressure?, ForcePerLength?> _translationZ = new Constraint<Pressure?, ForcePerLength?>(ConstraintType.Rigid, null, null);

        /// <summary>
        /// Translational constraint along Z axis.
        /// </summary>
        public Constraint<Pressure?, ForcePerLength?> TranslationZ
        {
            get { return _translationZ; }
            set
            {
                _translationZ = value;
                OnPropertyChanged();
            }
        }

        private Constraint<RotationalStiffnessPerLength?, TorquePerLength?> _rotationX = new Constraint<RotationalStiffnessPerLength?, TorquePerLength?>(ConstraintType.Rigid, null, null);

        /// <summary>
        /// Rotational constraint around X axis.
        /// </summary>
        public Constraint<RotationalStiffnessPerLength?, TorquePerLength?> RotationX
        {
            get { return _rotationX; }
            set
            {
                _rotationX = value;
                OnPropertyChanged();
            }
        }

        private Constraint<RotationalStiffnessPerLength?, TorquePerLength?> _rotationY = new Constraint<RotationalStiffnessPerLength?, TorquePerLength?>(ConstraintType.Rigid, null, null);

        /// <summary>
        /// Rotational constraint around Y axis.
        /// </summary>
        public Constraint<RotationalStiffnessPerLength?, TorquePerLength?> RotationY
        {
            get { return _rotationY; }
            set
            {
                _rotationY = value;
                OnPropertyChanged();
            }
        }

        private Constraint<RotationalStiffnessPerLength?, TorquePerLength?> _rotationZ = new Constraint<RotationalStiffnessPerLength?, TorquePerLength?>(ConstraintType.Rigid, null, null);

        /// <summary>
        /// Rotational constraint around Z axis.
        /// </summary>
        public Constraint<RotationalStiffnessPerLength?, TorquePerLength?> RotationZ
        {
            get { return _rotationZ; }
            set
            {
                _rotationZ = value;
                OnPropertyChanged();
            }
        }

        #endregion Properties

        #region IEquatable<RelConnectsRigidMember>

        public bool Equals(RelConnectsRigidMember other)
        {
            // The reference shortcut applies on the typed path. The object overload has already
            // performed it before calling the private comparison.
            return Equals(other, true);
        }

        public override bool Equals(object obj)
        {
            // The object overload handles the identity and null cases itself. The typed comparison
            // is then told to skip the repeated reference check.
            if (CheckObjectReference(obj))
                return true;
            return obj is RelConnectsRigidMember other && Equals(other, false);
        }

        private bool Equals(RelConnectsRigidMember other, bool checkReference)
        {
            if (checkReference && CheckObjectReference(other))
                return true;

            // Referenced nodes, members and edges are compared with their own Equals, not by
            // reference. Edge indexes compare as nullable ints, so two unset indexes count as
            // equal. An unset index and 0 differ.
            return base.Equals(other) &&
                   Equals(Node, other.Node) &&
                   Equals(Member2DFirst, other.Member2DFirst) &&
                   Equals(Member2DSecond, other.Member2DSecond) &&
                   EdgeFirst == other.EdgeFirst &&
                   EdgeSecond == other.EdgeSecond &&
                   Equals(InternalEdgeFirst, other.InternalEdgeFirst) &&
                   Equals(InternalEdgeSecond, other.InternalEdgeSecond) &&
                   Equals(Member1DFirst, other.Member1DFirst) &&
                   Equals(Member1DSecond, other.Member1DSecond) &&
                   Equals(TranslationX, other.TranslationX) &&
                   Equals(TranslationY, other.TranslationY) &&
                   Equals(TranslationZ, other.TranslationZ) &&
                   Equals(RotationX, other.RotationX) &&
                   Equals(RotationY, other.RotationY) &&
                   Equals(RotationZ, other.RotationZ);
        }

        /// <summary>
        /// Hashes only the base object's state, presumably identity and name. Objects that are
        /// equal under Equals, which also compares every connection field, still hash alike.
        /// Changing connection fields after insertion into a hashed collection does not move the
        /// item.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
}
