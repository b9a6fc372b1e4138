/*
 * Builds a segment between two 3D end points, each seeded from Random in the constructor.
 * WithCoordinate1 and WithCoordinate2 replace the ends, reading numbers as metres. The element tag
 * defaults to "ELT_LIN", and SetProperties copies the six lengths and the tag onto the model.
 */
using System;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralCurveMember;
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.DataBuilders.Subtypes.StructuralCurveMember
{
  public sealed class AdvanceDesign3DSegmentBuilder : AdvanceDesignObjectBuilderBase<AdvanceDesign3DSegment,
    AdvanceDesign3DSegmentBuilder>
  {
    private string element = "ELT_LIN";
    private Length PositionX1;
    private Length PositionY1;
    private Length PositionZ1;
    private Length PositionX2;
    private Length PositionY2;
    private Length PositionZ2;

    public AdvanceDesign3DSegmentBuilder()
    {
      WithCoordinate1(Random.Next(), Random.Next(), Random.Next());
      WithCoordinate2(Random.Next(), Random.Next(), Random.Next());
    }

    public AdvanceDesign3DSegmentBuilder WithElement(string element)
    {
      this.element = element;
      return this;
    }

    public AdvanceDesign3DSegmentBuilder WithCoordinate1(double x, double y, double z)
    {
      // The three values of one end are replaced together. For example, WithCoordinate1(0, 0, 3)
      // puts the first end 3 m along Z, while the second end keeps its seeded values until
      // WithCoordinate2 is called.
      PositionX1 = Length.FromMeters(x);
      PositionY1 = Length.FromMeters(y);
      PositionZ1 = Length.FromMeters(z);
      return this;
    }

    public AdvanceDesign3DSegmentBuilder WithCoordinate2(double x, double y, double z)
    {
      PositionX2 = Length.FromMeters(x);
      PositionY2 = Length.FromMeters(y);
      PositionZ2 = Length.FromMeters(z);
      return this;
    }

    protected override void SetProperties(AdvanceDesign3DSegment model)
    {
      // Each end is kept as three separate lengths rather than a point, matching the model's six
      // position properties one to one.
      model.PositionX1 = PositionX1;
      model.PositionY1 = PositionY1;
      model.PositionZ1 = PositionZ1;
      model.PositionX2 = PositionX2;
      model.PositionY2 = PositionY2;
      model.PositionZ2 = PositionZ2;
      model.Element = element;
    }
  }
}
