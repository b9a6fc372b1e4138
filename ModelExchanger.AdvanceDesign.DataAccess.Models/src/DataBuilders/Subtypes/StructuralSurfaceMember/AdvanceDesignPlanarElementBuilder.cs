/*
 * Builds a planar element from a thickness, a material name, two slopes, a custom name, an offset,
 * a calculation value and a master system, each with a default and its own With* method. Lengths
 * are given in metres, while slopes are stored as plain numbers. SetProperties copies all eight
 * values onto the model.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralSurfaceMember;
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.DataBuilders.Subtypes.StructuralSurfaceMember
{
  public sealed class AdvanceDesignPlanarElementBuilder : AdvanceDesignObjectBuilderBase<AdvanceDesignPlanarElement,
    AdvanceDesignPlanarElementBuilder>
  {
    /// <summary>
    /// Defaults to 1 m, so a model filled without WithThickness gets a thickness of 1 m rather than
    /// zero.
    /// </summary>
    private Length thickness = Length.FromMeters(1);
    private string material = "MAT1";
    /// <summary>
    /// Both slopes have no initialiser, so they default to 0 unless WithSlopes sets them.
    /// </summary>
    private double slopeX;
    private double slopeY;
    private string customName = "planar";
    private Length offset = Length.Zero;
    private int calculation = 1;
    private string masterSystem = "0";

    public AdvanceDesignPlanarElementBuilder WithThickness(double thickness)
    {
      // For example, WithThickness(0.2) stores 0.2 m, replacing the 1 m default.
      this.thickness = Length.FromMeters(thickness);
      return this;
    }

    public AdvanceDesignPlanarElementBuilder WithMaterial(string material)
    {
      this.material = material;
      return this;
    }

    public AdvanceDesignPlanarElementBuilder WithSlopes(double slopeX, double slopeY)
    {
      this.slopeX = slopeX;
      this.slopeY = slopeY;
      return this;
    }

    public AdvanceDesignPlanarElementBuilder WithCustomName(string customName)
    {
      this.customName = customName;
      return this;
    }

    public AdvanceDesignPlanarElementBuilder WithOffset(double offset)
    {
      // For example, WithOffset(0.25) stores 0.25 m in place of the zero default.
      this.offset = Length.FromMeters(offset);
      return this;
    }

    public AdvanceDesignPlanarElementBuilder WithCalculation(int calculation)
    {
      this.calculation = calculation;
      return this;
    }

    public AdvanceDesignPlanarElementBuilder WithMasterSystem(string masterSystem)
    {
      this.masterSystem = masterSystem;
      return this;
    }

    protected override void SetProperties(AdvanceDesignPlanarElement model)
    {
      model.Thickness = thickness;
      model.Material = material;
      model.SlopeX = slopeX;
      model.SlopeY = slopeY;
      model.CustomName = customName;
      model.Offset = offset;
      model.Calculation = calculation;
      model.MasterSystem = masterSystem;
    }
  }
}
