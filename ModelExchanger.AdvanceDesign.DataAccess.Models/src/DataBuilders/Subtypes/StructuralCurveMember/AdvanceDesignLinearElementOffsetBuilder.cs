/*
 * Builds a linear element offset from two Y offsets, two Z offsets and a calculation value. All
 * four offsets start at zero and calculation starts at 1. WithOffsetY and WithOffsetZ each set one
 * pair, reading numbers as metres, and SetProperties copies the five values onto the model.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralCurveMember;
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.DataBuilders.Subtypes.StructuralCurveMember
{
  public sealed class AdvanceDesignLinearElementOffsetBuilder : AdvanceDesignObjectBuilderBase<AdvanceDesignLinearElementOffset,
    AdvanceDesignLinearElementOffsetBuilder>
  {
    private Length offsetY1 = Length.Zero;
    private Length offsetY2 = Length.Zero;
    private Length offsetZ1 = Length.Zero;
    private Length offsetZ2 = Length.Zero;
    private int calculation = 1;

    public AdvanceDesignLinearElementOffsetBuilder WithCalculation(int calculation)
    {
      this.calculation = calculation;
      return this;
    }

    public AdvanceDesignLinearElementOffsetBuilder WithOffsetY(double offsetY1, double offsetY2)
    {
      // The first argument goes to the 1 field and the second to the 2 field: WithOffsetY(0.1,
      // -0.2) gives OffsetY1 = 0.1 m and OffsetY2 = -0.2 m.
      this.offsetY1 = Length.FromMeters(offsetY1);
      this.offsetY2 = Length.FromMeters(offsetY2);
      return this;
    }

    public AdvanceDesignLinearElementOffsetBuilder WithOffsetZ(double offsetZ1, double offsetZ2)
    {
      this.offsetZ1 = Length.FromMeters(offsetZ1);
      this.offsetZ2 = Length.FromMeters(offsetZ2);
      return this;
    }

    protected override void SetProperties(AdvanceDesignLinearElementOffset model)
    {
      model.OffsetY1 = offsetY1;
      model.OffsetY2 = offsetY2;
      model.OffsetZ1 = offsetZ1;
      model.OffsetZ2 = offsetZ2;
      model.Calculation = calculation;
    }
  }
}
