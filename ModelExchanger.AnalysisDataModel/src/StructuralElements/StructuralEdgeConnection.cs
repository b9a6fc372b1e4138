using System;
using GarveNor.CodeContracts;
using JetBrains.Annotations;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Subtypes;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.StructuralElements
{
    /// <summary>
    /// Describes a line boundary condition.
    /// </summary>
    // ReSharper disable once ClassTooBig
    public sealed class StructuralEdgeConnection : StructuralAnalysisObjectBase, IEquatable<StructuralEdgeConnection>,
        IHasBoundaryNodeCondition<Pressure?, RotationalStiffnessPerLength?>, IHasTranslationConstraints<Pressure?>, IHasRotationalConstraints<RotationalStiffnessPerLength?>, IStructuralElementAnalysisObject, IHasCoordinateDefinition, IHasEdgeIndexOfStructuralSurfaceMember, IHasEdgeIndex, IHasParentId
    {
        private StructuralEdgeConnectionType _boundaryCondition;
        private StructuralSurfaceMember _member2D;
        private StructuralCurveEdge _internalEdge;
        private StructuralSurfaceMemberOpening _member2DOpening;
        private StructuralSurfaceMemberRegion _member2DRegion;
        private CoordinateSystem _coordinateSystem;
        private CoordinateDefinition _coordinateDefinition;
        private Origin _origin;
        private Length? _startPointAbsolute;
        private Length? _endPointAbsolute;
        private Guid? _parentId;
        /// <summary>
        /// -1 marks "no edge index". This value remains when the connection is built on an internal
        /// edge, because that constructor never sets Edge.
        /// </summary>
        private int _edge = -1;
        /// <summary>
        /// By default the connection spans the whole edge, from relative 0 to relative 1.
        /// </summary>
        private double? _relativeStartPoint = 0d;
        private double? _relativeEndPoint = 1d;
        /// <summary>
        /// Every translation and rotation starts rigid with no stiffness value, so a new connection
        /// is fully fixed until a constraint is replaced.
        /// </summary>
        private Constraint<Pressure?> _translationX = new Constraint<Pressure?>(ConstraintType.Rigid, default(Pressure?));
        private Constraint<Pressure?> _translationY = new Constraint<Pressure?>(ConstraintType.Rigid, default(Pressure?));
        private Constraint<Pressure?> _translationZ = new Constraint<Pressure?>(ConstraintType.Rigid, default(Pressure?));
        private Constraint<RotationalStiffnessPerLength?> _rotationX = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Rigid, default(RotationalStiffnessPerLength?));
        private Constraint<RotationalStiffnessPerLength?> _rotationY = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Rigid, default(RotationalStiffnessPerLength?));
        private Constraint<RotationalStiffnessPerLength?> _rotationZ = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Rigid, default(RotationalStiffnessPerLength?));

        /// <summary>
        /// Parameterless constructor for reflection-based creation. It skips the null and range
        /// checks, so every reference member may stay null.
        /// </summary>
        [UsedImplicitly]
        private StructuralEdgeConnection() { }

        /// <summary>
        /// Inherits from the base class and sets the defined surface.
        /// </summary>
        /// <param name="id">Unique identifier of the structural analysis object.</param>
        /// <param name="name">Custom name to distinguish between the structural analysis objects.</param>
        /// <param name="member2D">The surface on which the constraints operate.</param>
        /// <param name="edge">The edge of the surface on which the contrains operate.</param>
        public StructuralEdgeConnection(Guid id, string name, StructuralSurfaceMember member2D,
            int edge) : base(id, name)
        {
            // Member2D has to be set first, because the range check on the next line reads
            // member2D.Edges.
            Member2D = member2D.IsNotNull(nameof(member2D));
            // Edge must be a valid zero-based index into the surface's edges. With 4 edges, only 0
            // to 3 pass. A surface with no edges gives the range 0 to -1, so it rejects every
            // index.
            Edge = edge.IsInRange(0, member2D.Edges.Count - 1, nameof(edge));
            // This setter raises its change notification from the constructor, just like later
            // edits.
            BoundaryCondition = StructuralEdgeConnectionType.OnEdge;
        }

        /// <summary>
        /// Inherits from the base class and sets the defined opening.
        /// </summary>
        /// <param name="id">Unique identifier of the structural analysis object.</param>
        /// <param name="name">Custom name to distinguish between the structural analysis objects.</param>
        /// <param name="member2DOpening">The opening on which the constraints operate.</param>
        /// <param name="edge">The edge of the surface on which the contrains operate.</param>
        public StructuralEdgeConnection(Guid id, string name, StructuralSurfaceMemberOpening member2DOpening,
            int edge) : base(id, name)
        {
            Member2DOpening = member2DOpening.IsNotNull(nameof(member2DOpening));
            // The index is checked against the opening's own edges, not those of the surrounding
            // surface.
            Edge = edge.IsInRange(0, member2DOpening.Edges.Count - 1, nameof(edge));
            BoundaryCondition = StructuralEdgeConnectionType.OnOpeningEdge;
        }

        /// <summary>
        /// Inherits from the base class and sets the defined region.
        /// </summary>
        /// <param name="id">Unique identifier of the structural analysis object.</param>
        /// <param name="name">Custom name to distinguish between the structural analysis objects.</param>
        /// <param name="member2DRegion">The region which is part of a surface on which the constraints operate.</param>
        /// <param name="edge">The edge of the surface on which the contrains operate.</param>
        public StructuralEdgeConnection(Guid id, string name, StructuralSurfaceMemberRegion member2DRegion,
            int edge) : base(id, name)
        {
            Member2DRegion = member2DRegion.IsNotNull(nameof(member2DRegion));
            // The index is checked against the region's own edges.
            Edge = edge.IsInRange(0, member2DRegion.Edges.Count - 1, nameof(edge));
            BoundaryCondition = StructuralEdgeConnectionType.OnSubregionEdge;
        }

        /// <summary>
        /// Inherits from the base class and sets the defined edge.
        /// </summary>
        /// <param name="id">Unique identifier of the structural analysis object.</param>
        /// <param name="name">Custom name to distinguish between the structural analysis objects.</param>
        /// <param name="internalEdge">The internal edge of the surface on which the constraints operate.</param>
        public StructuralEdgeConnection(Guid id, string name, StructuralCurveEdge internalEdge) : base(id, name)
        {
            // Edge is left at -1 here, because an internal edge has no index into a boundary.
            InternalEdge = internalEdge.IsNotNull(nameof(internalEdge));
            BoundaryCondition = StructuralEdgeConnectionType.OnInternalEdge;
        }

        /// <summary>
        /// Gets or sets <see cref="StructuralEdgeConnectionType"/> as an indicator to which edge refers.
        /// </summary>
        public StructuralEdgeConnectionType BoundaryCondition
        {
            get => _boundaryCondition;
            set
            {
                // The setters do no validation and do not keep BoundaryCondition in line with the
                // host members. Callers must keep them consistent.
                _boundaryCondition = value;
                OnPropertyChanged(nameof(BoundaryCondition));
            }
        }

        /// <summary>
        /// Gets or sets the surface on which the constraints operate.
        /// </summary>
        public StructuralSurfaceMember Member2D
        {
            get => _member2D;
            set
            {
                _member2D = value;
                OnPropertyChanged(nameof(Member2D));
            }
        }

        /// <summary>
        /// Gets or sets the internal edge of the surface on which the constraints operate.
        /// </summary>
        public StructuralCurveEdge InternalEdge
        {
            get => _internalEdge;
            set
            {
                _internalEdge = value;
                OnPropertyChanged(nameof(InternalEdge));
            }
        }

        /// <summary>
        /// Gets or sets the opening of the surface on which the constraints operate.
        /// </summary>
        public StructuralSurfaceMemberOpening Member2DOpening
        {
            get => _member2DOpening;
            set
            {
                _member2DOpening = value;
                OnPropertyChanged(nameof(Member2DOpening));
            }
        }

        /// <summary>
        /// Gets or sets the region which is part of a surface on which the constraints operate.
        /// </summary>
        public StructuralSurfaceMemberRegion Member2DRegion
        {
            get => _member2DRegion;
            set
            {
                _member2DRegion = value;
                OnPropertyChanged(nameof(Member2DRegion));
            }
        }

        /// <summary>
        /// Gets or sets the edge of the surface on which the constraints operate.
        /// </summary>
        public int Edge
        {
            get => _edge;
            set
            {
                // Unlike in the constructors, assigning Edge here is not range-checked.
                _edge = value;
                OnPropertyChanged(nameof(Edge));
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="CoordinateSystem"/> of the edge.
        /// </summary>
        public CoordinateSystem CoordinateSystem
        {
            get => _coordinateSystem;
            set
            {
                _coordinateSystem = value;
                OnPropertyChanged(nameof(CoordinateSystem));
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="CoordinateDefinition"/> of the edge.
        /// </summary>
        public CoordinateDefinition CoordinateDefinition
        {
            get => _coordinateDefinition;
            set
            {
                _coordinateDefinition = value;
                OnPropertyChanged(nameof(CoordinateDefinition));
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Origin"/> of the edge.
        /// </summary>
        public Origin Origin
        {
            get => _origin;
            set
            {
                _origin = value;
                OnPropertyChanged(nameof(Origin));
            }
        }

        /// <summary>
        /// Gets or sets the relative <see cref="StartPointRelative"/> of the edge. The <see cref="StartPointRelative"/> can be in the range of 0.0 through 1.0, where 1.00 is the end of the edge.
        /// </summary>
        public double? StartPointRelative
        {
            get => _relativeStartPoint;
            set
            {
                // The 0 to 1 range stated above is not enforced by this setter, and null is
                // accepted.
                _relativeStartPoint = value;
                OnPropertyChanged(nameof(StartPointRelative));
            }
        }

        /// <summary>
        /// Gets or sets the relative <see cref="EndPointRelative"/> of the edge. The <see cref="EndPointRelative"/> can be in the range of 0.0 through 1.0, where 1.00 is the end of the edge.
        /// </summary>
        public double? EndPointRelative
        {
            get => _relativeEndPoint;
            set
            {
                _relativeEndPoint = value;
                OnPropertyChanged(nameof(EndPointRelative));
            }
        }

        /// <summary>
        /// Gets or sets the absolute <see cref="StartPointAbsolute"/> of the edge. The <see cref="StartPointAbsolute"/> can be in the range of 0.0 through the length of the edge, where the length is the end of the edge.
        /// </summary>
        public Length? StartPointAbsolute
        {
            get => _startPointAbsolute;
            set
            {
                // The setter does not enforce the stated range or any order relative to
                // EndPointAbsolute.
                _startPointAbsolute = value;
                OnPropertyChanged(nameof(StartPointAbsolute));
            }
        }

        /// <summary>
        /// Gets or sets the absolute <see cref="EndPointAbsolute"/> of the edge. The <see cref="EndPointAbsolute"/> can be in the range of 0.0 through the length of the edge, where the length is the end of the edge.
        /// </summary>
        public Length? EndPointAbsolute
        {
            get => _endPointAbsolute;
            set
            {
                _endPointAbsolute = value;
                OnPropertyChanged(nameof(EndPointAbsolute));
            }
        }

        /// <summary>
        /// Gets the <see cref="BoundaryNodeCondition"/> derived by the current values of <seealso cref="TranslationX"/>, <seealso cref="TranslationY"/>, <seealso cref="TranslationZ"/> and <seealso cref="RotationX"/>, <seealso cref="RotationY"/> and <seealso cref="RotationZ"/>.
        /// </summary>
        public BoundaryNodeCondition Type => this.DetermineBoundaryNodeCondition();

        /// <summary>
        /// Gets or sets the <see cref="Constraint{T}"/> or <see cref="ConstraintType"/> with <seealso cref="T:UnitsNet.Pressure"/> value on translation in X direction.
        /// </summary>
        public Constraint<Pressure?> TranslationX
        {
            get => _translationX;
            set
            {
                _translationX = value;
                OnPropertyChanged(nameof(TranslationX));
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Constraint{T}"/> or <see cref="ConstraintType"/> with <seealso cref="T:UnitsNet.Pressure"/> value on translation in Y direction.
        /// </summary>
        public Constraint<Pressure?> TranslationY
        {
            get => _translationY;
            set
            {
                _translationY = value;
                OnPropertyChanged(nameof(TranslationY));
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Constraint{T}"/> or <see cref="ConstraintType"/> with <seealso cref="T:UnitsNet.Pressure"/> value on translation in Z direction.
        /// </summary>
        public Constraint<Pressure?> TranslationZ
        {
            get => _translationZ;
            set
            {
                _translationZ = value;
                OnPropertyChanged(nameof(TranslationZ));
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Constraint{T}"/> or <see cref="ConstraintType"/> with <seealso cref="T:UnitsNet.RotationalStiffnessPerLength"/> value on rotation around the X rotation vector.
        /// </summary>
        public Constraint<RotationalStiffnessPerLength?> RotationX
        {
            get => _rotationX;
            set
            {
                _rotationX = value;
                OnPropertyChanged(nameof(RotationX));
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Constraint{T}"/> or <see cref="ConstraintType"/> with <seealso cref="T:UnitsNet.RotationalStiffnessPerLength"/> value on rotation around the Y rotation vector.
        /// </summary>
        public Constraint<RotationalStiffnessPerLength?> RotationY
        {
            get => _rotationY;
            set
            {
                _rotationY = value;
                OnPropertyChanged(nameof(RotationY));
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Constraint{T}"/> or <see cref="ConstraintType"/> with <seealso cref="T:UnitsNet.RotationalStiffnessPerLength"/> value on rotation around the Z rotation vector.
        /// </summary>
        public Constraint<RotationalStiffnessPerLength?> RotationZ
        {
            get => _rotationZ;
            set
            {
                _rotationZ = value;
                OnPropertyChanged(nameof(RotationZ));
            }
        }

        /// <summary>
        /// Guid of the block type if the constraints are part of it, otherwise <c>null</c>.
        /// </summary>
        public Guid? ParentId
        {
            get => _parentId;
            set
            {
                _parentId = value;
                OnPropertyChanged(nameof(ParentId));
            }
        }

        /// <inheritdoc />
        public bool Equals(StructuralEdgeConnection other) => Equals(other, true);

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // Any reference match returns true before the type test runs.
            if (this.CheckObjectReference(obj)) return true;
            return obj is StructuralEdgeConnection other && Equals(other, false);
        }

        /// <summary>
        /// Shared by both public Equals overloads. The typed overload passes true so it can return
        /// early on the same reference. The object overload has already checked the reference, so
        /// it passes false to avoid checking twice.
        /// </summary>
        private bool Equals(StructuralEdgeConnection other, bool checkReference)
        {
            if (checkReference && this.CheckObjectReference(other)) return true;
            return
                base.Equals(other) &&
                BoundaryCondition == other.BoundaryCondition &&
                Equals(Member2D, other.Member2D) &&
                Equals(Member2DOpening, other.Member2DOpening) &&
                Equals(Member2DRegion, other.Member2DRegion) &&
                Equals(InternalEdge, other.InternalEdge) && 
                Edge == other.Edge && 
                CoordinateSystem == other.CoordinateSystem &&
                CoordinateDefinition == other.CoordinateDefinition && 
                Origin == other.Origin && 
                StartPointRelative.Equals(other.StartPointRelative) &&
                EndPointRelative.Equals(other.EndPointRelative) && 
                (StartPointAbsolute.HasValue && other.StartPointAbsolute.HasValue
                    ? StartPointAbsolute.Value.Equals(other.StartPointAbsolute.Value, 1e-05, UnitsNet.ComparisonType.Absolute)
                    : !StartPointAbsolute.HasValue && !other.StartPointAbsolute.HasValue) && 
                (EndPointAbsolute.HasValue && other.EndPointAbsolute.HasValue
                    ? EndPointAbsolute.Value.Equals(other.EndPointAbsolute.Value, 1e-05, UnitsNet.ComparisonType.Absolute)
                    : !EndPointAbsolute.HasValue && !other.EndPointAbsolute.HasValue) && 
                Equals(TranslationX, other.TranslationX) && 
                Equals(TranslationY, other.TranslationY) && 
                Equals(TranslationZ, other.TranslationZ) && 
                Equals(RotationX, other.RotationX) && 
                Equals(RotationY, other.RotationY) && 
                Equals(RotationZ, other.RotationZ) && 
                Equals(ParentId, other.ParentId);
        }

        /// <inheritdoc />
        public override int GetHashCode() => base.GetHashCode();
    }
}
