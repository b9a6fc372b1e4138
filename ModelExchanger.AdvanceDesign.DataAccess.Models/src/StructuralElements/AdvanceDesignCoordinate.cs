/*
 * A 3D point or vector made of three lengths, used both for positions and for the differences
 * between them. Addition and subtraction work axis by axis, Length gives the Euclidean magnitude,
 * and Equals compares each axis within a fixed absolute tolerance.
 */
using System;
using UnitsNet;
using UnitsNet.Units;
using ModelExchanger.Shared.Models.Interfaces;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.StructuralElements
{
  public sealed class AdvanceDesignCoordinate : AdvanceDesignObjectBase, ICoordinate
  {
    public AdvanceDesignCoordinate() { }

    public AdvanceDesignCoordinate(Length x, Length y, Length z)
    {
      X = x;
      Y = y;
      Z = z;
    }

    public Length X { get; set; }
    public Length Y { get; set; }
    public Length Z { get; set; }

    public static AdvanceDesignCoordinate operator -(AdvanceDesignCoordinate coordinate1, AdvanceDesignCoordinate coordinate2) =>
      new AdvanceDesignCoordinate(coordinate1.X - coordinate2.X, coordinate1.Y - coordinate2.Y, coordinate1.Z - coordinate2.Z);

    public static AdvanceDesignCoordinate operator +(AdvanceDesignCoordinate coordinate1, AdvanceDesignCoordinate coordinate2) =>
      new AdvanceDesignCoordinate(coordinate1.X + coordinate2.X, coordinate1.Y + coordinate2.Y, coordinate1.Z + coordinate2.Z);

    /// <summary>
    /// Squares the raw values of all three axes and labels the result with X's unit, so all axes
    /// must share that unit. For example, (3, 4, 0) m gives 5 m.
    /// </summary>
    public Length Length => Length.From(Math.Sqrt(Math.Pow(X.Value, 2) + Math.Pow(Y.Value, 2) + Math.Pow(Z.Value, 2)), X.Unit);

    public bool Equals(ICoordinate other)
    {
      if (other == null)
        return false;

      if (ReferenceEquals(this, other))
        return true;

      // Every axis must lie within 0.00001 of the other coordinate's axis, so X values 1.000005
      // and 1.0 still count as equal.
      if (X.Equals(other.X, 0.00001, ComparisonType.Absolute))
        if (Y.Equals(other.Y, 0.00001, ComparisonType.Absolute))
          if (Z.Equals(other.Z, 0.00001, ComparisonType.Absolute))
            return true;

      return false;
    }
  }
}
