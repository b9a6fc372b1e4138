/*
 * Represents a storey as a named base object with a height level; equality adds a tolerant height
 * comparison to the base check, and the hash comes from the base alone.
 */
using System;
using ModelExchanger.AnalysisDataModel.Base;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.StructuralElements {
  public sealed class StructuralStorey : StructuralAnalysisObjectBase, IEquatable<StructuralStorey> {
    #region Fields

    private Length _height;

    #endregion

    #region Constructors

	private StructuralStorey () { }

	public StructuralStorey(Guid id, string name ,Length height) 
    : base(id, name) {
      HeightLevel = height;
    }

    #endregion

    #region Properties

    /// <summary>
    ///   The height level of the storey.
    /// </summary>
    public Length HeightLevel {
      get { return _height; }
      set {
        _height = value;
        OnPropertyChanged(nameof(HeightLevel));
      }
    }

    #endregion

    #region Methods

    public bool Equals(StructuralStorey other) {
      return Equals(other, checkReference: true);
    }

    public override bool Equals(object obj) {
			// Unlike the typed overload, this uses ReferenceEquals directly; null or a non-storey
			// obj falls through to false via the cast.
			if (ReferenceEquals(this, obj))
				return true;

			var structuralStorey = obj as StructuralStorey;
      return structuralStorey != null && Equals(structuralStorey, checkReference: false);
    }

    private bool Equals(StructuralStorey other, bool checkReference) {
      if (checkReference && CheckObjectReference(other))
        return true;

      // Heights match within 0.00001 absolute in this height's unit: 3.000004 m equals 3.0 m,
      // while 3.0001 m does not.
      return base.Equals(other) 
          && HeightLevel.Equals(other.HeightLevel, 0.00001, ComparisonType.Absolute);
    }

    public override int GetHashCode() {
      return base.GetHashCode();
    }

    #endregion
  }
}
