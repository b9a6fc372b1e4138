/*
 * Builds a coordinate whose X, Y and Z are seeded from Random in the constructor. WithCoordinates
 * replaces them, reading each number as metres, and SetProperties copies the three lengths onto
 * the model.
 */
using System;
using ModelExchanger.AdvanceDesign.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.DataBuilders.StructuralElements
{
  public sealed class AdvanceDesignCoordinateBuilder : AdvanceDesignObjectBuilderBase<AdvanceDesignCoordinate, AdvanceDesignCoordinateBuilder>
  {
    private Length X;
    private Length Y;
    private Length Z;

    public AdvanceDesignCoordinateBuilder()
    {
      WithCoordinates(Random.Next(), Random.Next(), Random.Next());
    }

    public AdvanceDesignCoordinateBuilder WithCoordinates(double x, double y, double z)
    {
      // For example, WithCoordinates(2, 0, 3.5) stores 2 m, 0 m and 3.5 m.
      X = Length.FromMeters(x);
      Y = Length.FromMeters(y);
      Z = Length.FromMeters(z);
      return this;
    }

    protected override void SetProperties(AdvanceDesignCoordinate model)
    {
      model.X = X;
      model.Y = Y;
      model.Z = Z;
    }
  }
}
