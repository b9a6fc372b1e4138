/*
 * Builds a node whose coordinates are seeded from Random in the constructor and replaced as a
 * group by WithCoordinates, which reads each number as metres. SetProperties copies the three
 * lengths onto the model.
 */
using System;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralCurveMember;
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.DataBuilders.Subtypes.StructuralCurveMember
{
  public sealed class AdvanceDesignNodeBuilder : AdvanceDesignObjectBuilderBase<AdvanceDesignNode, AdvanceDesignNodeBuilder>
  {
    private Length coordinateX;
    private Length coordinateY;
    private Length coordinateZ;

    public AdvanceDesignNodeBuilder()
    {
      WithCoordinates(Random.Next(), Random.Next(), Random.Next());
    }

    public AdvanceDesignNodeBuilder WithCoordinates(double coordinateX, double coordinateY, double coordinateZ)
    {
      // All three values are replaced on every call, so one axis cannot be changed alone. For
      // example, WithCoordinates(1, 2, 0) gives 1 m, 2 m and 0 m.
      this.coordinateX = Length.FromMeters(coordinateX);
      this.coordinateY = Length.FromMeters(coordinateY);
      this.coordinateZ = Length.FromMeters(coordinateZ);
      return this;
    }

    protected override void SetProperties(AdvanceDesignNode model)
    {
      model.CoordinateX = coordinateX;
      model.CoordinateY = coordinateY;
      model.CoordinateZ = coordinateZ;
    }
  }
}
