using System;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.StructuralElements {
  /// <summary>
  /// Defines a connection situation between a 2D model member and a subsoil.
  /// </summary>
  /// <remarks>
  /// The connection has an additional <see cref="Subsoil"/> setup. The connection itself is intended for structural FEM model setups, in which
  /// there are both a 2D member as well a subsoil represented in the FEM.
  /// </remarks>
  public sealed class StructuralSurfaceConnection : StructuralAnalysisObjectBase, IEquatable<StructuralSurfaceConnection>, IStructuralElementAnalysisObject, IHasSubsoil, IHasParentId {
    #region Fields

    private StructuralSurfaceMember _member2D;
    private StructuralSurfaceMemberRegion _member2DRegion;
    private Subsoil _subsoil;
    private Guid? _parentId;

    #endregion

    #region Constructors
    /// <summary>
    /// Private so that only serializers or reflection can create a connection without a member and
    /// subsoil.
    /// </summary>
    private StructuralSurfaceConnection() { }
    /// <summary>
    /// Constructor setting everything to non-null as intended initialisation
    /// </summary>
    /// <param name="id">STRU ID</param>
    /// <param name="name">STRU Name</param>
    /// <param name="member2D">StructuralSurfaceMember reference, must be non-null</param>
    /// <param name="subsoil">Subsoil for the STRU, must be non-null</param>
    public StructuralSurfaceConnection(Guid id, string name, StructuralSurfaceMember member2D, Subsoil subsoil)
        : this(id, name, member2D, null, subsoil) { }

    ///<summary>
    /// Constructor for member with underlying region
    ///</summary>
    ///<param name="id">STRU ID</param>
    ///<param name="name">STRU Name</param>
    ///<param name="member2D">StructuralSurfaceMember reference, must be non-null</param>
    ///<param name="region">StructuralSurfaceMemberRegion reference, can be null, otherwise it must be related to member2D</param>
    ///<param name="subsoil">Subsoil for the STRU, must be non-null</param>
    public StructuralSurfaceConnection(Guid id, string name, StructuralSurfaceMember member2D, StructuralSurfaceMemberRegion region, Subsoil subsoil)
    : base(id, name) {
      // Member and subsoil are checked first, so a null member fails before the region test reads
      // region.Member2D.
      Member2D = member2D.IsNotNull(nameof(member2D));
      Subsoil = subsoil.IsNotNull(nameof(subsoil));
      // The region must point at the same member instance; an equal but distinct member object is
      // rejected.
      if(region != null && !ReferenceEquals(member2D, region.Member2D))
        throw new ArgumentException("Region must reference the same 2D member as the connection.");
      // Stored only after the check passes. The property setters below do not check again, so
      // later assignments can break the link between region and member.
      Member2DRegion = region;
    }

    #endregion

    #region Properties

    /// <summary>
    ///   <see cref="StructuralSurfaceMember" />
    /// </summary>
    public StructuralSurfaceMember Member2D {
      get { return _member2D; }
      set {
        _member2D = value;
        OnPropertyChanged(nameof(Member2D));
      }
    }

    ///<summary>
    ///  <see cref="StructuralSurfaceMemberRegion"/>
    ///</summary>
    /// <remarks>Can be null for members without a underlying region, otherwise it must contain reference to the <see cref="Member2D"/>.</remarks>
    public StructuralSurfaceMemberRegion Member2DRegion {
      get { return _member2DRegion; }
      set {
        _member2DRegion = value;
        OnPropertyChanged(nameof(Member2DRegion));
      }
    }

    /// <summary>
    ///   <see cref="Subsoil" />
    /// </summary>
    public Subsoil Subsoil {
      get { return _subsoil; }
      set {
        _subsoil = value;
        OnPropertyChanged(nameof(Subsoil));
      }
    }

    public Guid? ParentId {
      get { return _parentId; }
      set {
        _parentId = value;
        OnPropertyChanged(nameof(ParentId));
      }
    }

    #endregion

    #region Methods
    public bool Equals(StructuralSurfaceConnection other) {
      return Equals(other, checkReference: true);
    }

    public override bool Equals(object obj) {
      if (CheckObjectReference(obj))
        return true;

      var structuralConnectionModelObject = obj as StructuralSurfaceConnection;
      return structuralConnectionModelObject != null && Equals(structuralConnectionModelObject, checkReference: false);
    }

    private bool Equals(StructuralSurfaceConnection other, bool checkReference) {
      if (checkReference && CheckObjectReference(other))
        return true;

      // ParentId takes part in equality, so two connections that differ only in their parent
      // compare unequal.
      return base.Equals(other)
              && Equals(Member2D, other.Member2D)
              && Equals(Member2DRegion,other.Member2DRegion)
              && Equals(Subsoil, other.Subsoil)
              && Equals(ParentId, other.ParentId);
    }

    /// <summary>
    /// Hashes only on the base, which keeps equal objects equal in hash while Equals also requires
    /// base equality.
    /// </summary>
    public override int GetHashCode() {
      return base.GetHashCode();
    }

    #endregion
  }
}
