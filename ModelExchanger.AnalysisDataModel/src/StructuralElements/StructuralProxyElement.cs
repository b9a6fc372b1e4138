using System;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.StructuralElements {
  /// <summary>
  ///   This structural element defines structural elements that are not part of the analysis model but are used to enable the definition of the structural item as replacement of its appearance.
  /// </summary>
  public sealed class StructuralProxyElement : StructuralAnalysisObjectBase, IHasColor,
    ICanHaveRelationWithStructuralObjectIds, IEquatable<StructuralProxyElement> {
    #region Fields

    /// <summary>
    /// Defaults to the class name until a layer is set; the constructor leaves it unchanged.
    /// </summary>
    private string _layer = "StructuralProxyElement";
    private StructuralMaterial _material;
    /// <summary>
    /// Null means no color is set; two elements compare equal only when both are null or both hold
    /// the same value.
    /// </summary>
    private uint? _color;
    private BoundaryRepresentationGeometry _geometry;

    #endregion

    #region Constructors
	/// <summary>
	/// Private so that only serializers or reflection can create an element without a material and
	/// geometry.
	/// </summary>
	private StructuralProxyElement () { }

    /// <param name="id"> The id of the parent object </param>
    /// <param name="name">The name of the analyiss model object</param>
    /// <param name="material">The material of the structural proxy element</param>
    /// <param name="geometry">The Brep geometry of the structural proxy elemnt</param>
    public StructuralProxyElement(Guid id, string name, StructuralMaterial material,
      BoundaryRepresentationGeometry geometry) 
    : base(id, name) {
      // Material and geometry are checked before they are stored, so a constructed element never
      // starts with either missing.
      Material = material.IsNotNull(nameof(material));
      Geometry = geometry.IsNotNull(nameof(geometry));
    }

    #endregion

    #region Properties

    /// <summary>
    ///   <see cref="StructuralMaterial" />
    /// </summary>
    public StructuralMaterial Material {
      get { return _material; }
      set {
        _material = value;
        OnPropertyChanged(nameof(Material));
      }
    }

    public string Layer {
      get { return _layer; }
      set {
        _layer = value;
        OnPropertyChanged(nameof(Layer));
      }
    }

    public uint? Color {
      get { return _color; }
      set {
        _color = value;
        OnPropertyChanged(nameof(Color));
      }
    }

    /// <summary>
    /// The Brep geometry
    /// </summary>
    public BoundaryRepresentationGeometry Geometry {
      get { return _geometry; }
      set {
        _geometry = value;
        OnPropertyChanged(nameof(Geometry));
      }
    }

    #endregion

    #region Methods
    public bool Equals(StructuralProxyElement other) {
       return Equals(other, checkReference: true);
    }
    
    public override bool Equals(object obj) {
      if (CheckObjectReference(obj))
        return true;

      var structuralProxyElement = obj as StructuralProxyElement;
      return structuralProxyElement != null && Equals(structuralProxyElement, checkReference: false);
    }

    private bool Equals(StructuralProxyElement other, bool checkReference) {
      if (checkReference && CheckObjectReference(other))
        return true;

      // Layer is compared by ordinal string equality, so a difference in letter case makes the
      // elements unequal.
      return base.Equals(other)
        && Equals(Material, other.Material)
        && Layer == other.Layer
        && Color == other.Color
        && Equals(Geometry, other.Geometry);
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
