/*
 * Models a support condition that sits either at a node or at a point along a curve member, chosen
 * by which public constructor is used. The node constructor sets BoundaryCondition to InNode and
 * clears all position data. The member constructor sets OnBeam and places the support at the
 * member start in relative coordinates. All six degrees of freedom begin Rigid, every setter
 * raises a property-changed notification after storing its value, and Type is recomputed from the
 * constraints on each read. Equality compares base state and every field, with the absolute
 * position compared within a tolerance.
 */
using System;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Subtypes;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.StructuralElements {
  /// <summary>
  ///   This structural element defines a support condition for a connection.
  /// </summary>
  /// <remarks>
  ///   Additionally, it can be applied to a beam/curve member to enable the definition of supports in-between the nodes or apply a support directly to a beam instead of a node.
  /// </remarks>
  public sealed class StructuralPointSupport : StructuralAnalysisObjectBase, IStructuralElementAnalysisObject, IHasBoundaryNodeCondition<ForcePerLength?, RotationalStiffness?>, IEquatable<StructuralPointSupport> {
    #region Fields

    private StructuralPointConnection _node;
    private StructuralPointSupportType _boundaryCondition;
    private StructuralCurveMember _member;
    /// <summary>
    /// Neither constructor touches this, so both node and member supports start in the global
    /// coordinate system.
    /// </summary>
    private CoordinateSystem? _coordinateSystem = Enums.CoordinateSystem.Global;
    private Origin? _origin;
    private CoordinateDefinition? _coordinateDefinition;
    private double? _relativePositionX;
    private Length? _absolutePositionX;
    /// <summary>
    /// Each of the six degrees of freedom starts as Rigid with a null stiffness value, and neither
    /// constructor changes these defaults.
    /// </summary>
    private Constraint<ForcePerLength?> _translationX = new Constraint<ForcePerLength?>(ConstraintType.Rigid, default(ForcePerLength?));
    private Constraint<ForcePerLength?> _translationY = new Constraint<ForcePerLength?>(ConstraintType.Rigid, default(ForcePerLength?));
    private Constraint<ForcePerLength?> _translationZ = new Constraint<ForcePerLength?>(ConstraintType.Rigid, default(ForcePerLength?));
    private Constraint<RotationalStiffness?> _rotationX = new Constraint<RotationalStiffness?>(ConstraintType.Rigid, default(RotationalStiffness?));
    private Constraint<RotationalStiffness?> _rotationY = new Constraint<RotationalStiffness?>(ConstraintType.Rigid, default(RotationalStiffness?));
    private Constraint<RotationalStiffness?> _rotationZ = new Constraint<RotationalStiffness?>(ConstraintType.Rigid, default(RotationalStiffness?));

    #endregion

    #region Constructors
	/// <summary>
	/// Only the field initializers take effect here: Node and Member stay null and
	/// BoundaryCondition holds its enum default.
	/// </summary>
	private StructuralPointSupport () { }

    /// <summary>
    ///   For internal use only.
    /// </summary>
    public StructuralPointSupport(Guid id, string name, StructuralPointConnection node) 
    : base(id, name) {
      // In node mode Member stays null, and the position fields are set to null explicitly through
      // their setters, so each still raises a change notification.
      BoundaryCondition = StructuralPointSupportType.InNode;
      Node = node.IsNotNull(nameof(node));
      Origin = null;
      CoordinateDefinition = null;
      AbsolutePositionX = null;
      RelativePositionX = null;
    }

    /// <summary>
    ///   For internal use only.
    /// </summary>
    public StructuralPointSupport(Guid id, string name, StructuralCurveMember member) 
    : base(id, name) {
      // In member mode Node stays null. Origin FromStart with a Relative definition and
      // RelativePositionX 0.0 puts the support at the start of the member, and AbsolutePositionX
      // is left null since the definition is relative.
      BoundaryCondition = StructuralPointSupportType.OnBeam;
      Member = member.IsNotNull(nameof(member));
      Origin = Enums.Origin.FromStart;
      CoordinateDefinition = Enums.CoordinateDefinition.Relative;
      RelativePositionX = 0.0;
      AbsolutePositionX = null;
    }

    #endregion

    #region Properties
    /// <summary>
    ///   <see cref="StructuralPointConnection"/>
    /// </summary>
    public StructuralPointConnection Node {
      get { return _node; }
      // Like every setter in this class, it stores the value and then notifies without an equality
      // check, so assigning the same value still raises the event; nothing ties Node to
      // BoundaryCondition.
      set {
        _node = value;
        OnPropertyChanged(nameof(Node));
      }
    }

    /// <summary>
    ///   <see cref="BoundaryNodeCondition"/>
    /// </summary>
    /// <remarks>
    ///   Determined based on the constraint values.
    /// </remarks>
    public BoundaryNodeCondition Type => (this as IHasBoundaryNodeCondition<ForcePerLength?, RotationalStiffness?>).DetermineBoundaryNodeCondition();

    /// <summary>
    ///   <see cref="StructuralPointSupportType"/>
    /// </summary>
    public StructuralPointSupportType BoundaryCondition {
      get { return _boundaryCondition; }
      // Changing the mode does not reset Node, Member or the position fields, so callers must set
      // those to match the new mode themselves.
      set {
        _boundaryCondition = value;
        OnPropertyChanged(nameof(BoundaryCondition));
      }
    }

    /// <summary>
    ///   <see cref="StructuralCurveMember"/>
    /// </summary>
    /// <remarks>
    /// Curve member on which the support is defined on.
    /// </remarks>
    public StructuralCurveMember Member {
      get { return _member; }
      set {
        _member = value;
        OnPropertyChanged(nameof(Member));
      }
    }

		/// <summary>
		///	<see cref="CoordinateSystem"/>
		/// </summary>
		/// <remarks>
		///	The coordinate system or frame of reference.
		/// </remarks>
	  public CoordinateSystem? CoordinateSystem {
			get { return _coordinateSystem; }
			set {
				_coordinateSystem = value;
				OnPropertyChanged(nameof(CoordinateSystem));
			}
	  }

    /// <summary>
    ///   The position on the curve member from which the relative position is determined from.
    /// </summary>
    public Origin? Origin {
      get { return _origin; }
      set {
        _origin = value;
        OnPropertyChanged(nameof(Origin));
      }
    }

    /// <summary>
    ///   <see cref="CoordinateDefinition"/>
    /// </summary>
    public CoordinateDefinition? CoordinateDefinition {
      get { return _coordinateDefinition; }
      set {
        _coordinateDefinition = value;
        OnPropertyChanged(nameof(CoordinateDefinition));
      }
    }

    /// <summary>
    ///   The relative position along the curve member; value between 0.0 and 1.0
    /// </summary>
    public double? RelativePositionX {
      get { return _relativePositionX; }
      // Any value is stored without a range check, so keeping it within 0.0 to 1.0 is up to the
      // caller.
      set {
        _relativePositionX = value;
        OnPropertyChanged(nameof(RelativePositionX));
      }
    }

    /// <summary>
    ///   The absolute position along the curve member.
    /// </summary>
    public Length? AbsolutePositionX {
      get { return _absolutePositionX; }
      // Equals compares this within a tolerance, whereas RelativePositionX must match exactly.
      set {
        _absolutePositionX = value;
        OnPropertyChanged(nameof(AbsolutePositionX));
      }
    }

    public Constraint<ForcePerLength?> TranslationX {
      get { return _translationX; }
      set {
        _translationX = value;
        OnPropertyChanged(nameof(TranslationX));
      }
    }

    public Constraint<ForcePerLength?> TranslationY {
      get { return _translationY; }
      set {
        _translationY = value;
        OnPropertyChanged(nameof(TranslationY));
      }
    }

    public Constraint<ForcePerLength?> TranslationZ {
      get { return _translationZ; }
      set {
        _translationZ = value;
        OnPropertyChanged(nameof(TranslationZ));
      }
    }

    public Constraint<RotationalStiffness?> RotationX {
      get { return _rotationX; }
      set {
        _rotationX = value;
        OnPropertyChanged(nameof(RotationX));
      }
    }

    public Constraint<RotationalStiffness?> RotationY {
      get { return _rotationY; }
      set {
        _rotationY = value;
        OnPropertyChanged(nameof(RotationY));
      }
    }

    public Constraint<RotationalStiffness?> RotationZ {
      get { return _rotationZ; }
      set {
        _rotationZ = value;
        OnPropertyChanged(nameof(RotationZ));
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// Routes to the private overload with checkReference true, so the reference shortcut is tried
    /// first.
    /// </summary>
    public bool Equals(StructuralPointSupport other) {
      return Equals(other, checkReference: true);
    }

    /// <summary>
    /// After the reference check, the as cast turns null or any other type into false;
    /// checkReference is false because the check has already run.
    /// </summary>
    public override bool Equals(object obj) {
      if (CheckObjectReference(obj))
        return true;

      var structuralPointSupport = obj as StructuralPointSupport;
      return structuralPointSupport != null && Equals(structuralPointSupport, checkReference: false);
    }

    private bool Equals(StructuralPointSupport other, bool checkReference) {
      if (checkReference && CheckObjectReference(other))
        return true;

      // The conditions run in order and stop at the first mismatch. AbsolutePositionX matches when
      // both are null, or when both have values within 0.00001 absolute: 2.000000 m vs 2.000008 m
      // is equal, 2.0 m vs 2.0001 m is not, and null vs 0 m is not.
      return base.Equals(other)
          && Equals(BoundaryCondition, other.BoundaryCondition)
          && Equals(Member, other.Member)
					&& Equals(CoordinateSystem, other.CoordinateSystem)
					&& Equals(Origin, other.Origin)
          && Equals(CoordinateDefinition, other.CoordinateDefinition)
          && Equals(RelativePositionX, other.RelativePositionX)
          && (AbsolutePositionX.HasValue && other.AbsolutePositionX.HasValue && AbsolutePositionX.Value.Equals(other.AbsolutePositionX.Value, 0.00001, ComparisonType.Absolute) || AbsolutePositionX == null && other.AbsolutePositionX == null)
          && Equals(Node, other.Node)
          && Equals(TranslationX, other.TranslationX)
          && Equals(TranslationY, other.TranslationY)
          && Equals(TranslationZ, other.TranslationZ)
          && Equals(RotationX, other.RotationX)
          && Equals(RotationY, other.RotationY)
          && Equals(RotationZ, other.RotationZ)
                    ;
    }

    /// <summary>
    /// The hash uses only base state, so supports that differ only in fields of this class share a
    /// hash, and changing those fields leaves the hash unchanged.
    /// </summary>
    public override int GetHashCode() {
      return base.GetHashCode();
    }

    #endregion
  }
}
