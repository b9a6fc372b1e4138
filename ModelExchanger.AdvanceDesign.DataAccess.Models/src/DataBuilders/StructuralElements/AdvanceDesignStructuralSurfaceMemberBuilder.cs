/*
 * Assembles a surface member from a system, a 3D polygon and a planar element, each passed in
 * already built and stored by reference through its With* method. SetProperties copies the three
 * references onto the model. Any part that was never set is copied as null, so the With* calls
 * must come before the model is filled.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.StructuralElements;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralCurveMember;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralSurfaceMember;
using StructuralSurfaceMemberBuilder = ModelExchanger.AdvanceDesign.DataAccess.Models.DataBuilders.Subtypes.StructuralSurfaceMember;
namespace ModelExchanger.AdvanceDesign.DataAccess.Models.DataBuilders.StructuralElements
{
  public sealed class AdvanceDesignStructuralSurfaceMemberBuilder : AdvanceDesignObjectBuilderBase<AdvanceDesignStructuralSurfaceMember, AdvanceDesignStructuralSurfaceMemberBuilder>
  {
    /// <summary>
    /// None of these three fields has a default, unlike the part builders, which each start from
    /// fixed or seeded values.
    /// </summary>
    private AdvanceDesignSystem system;
    private AdvanceDesign3DPolygon polygon;
    private AdvanceDesignPlanarElement planarElement;

    public AdvanceDesignStructuralSurfaceMemberBuilder WithSystem(AdvanceDesignSystem system)
    {
      this.system = system;
      return this;
    }

    public AdvanceDesignStructuralSurfaceMemberBuilder WithPolygon(AdvanceDesign3DPolygon polygon)
    {
      this.polygon = polygon;
      return this;
    }

    public AdvanceDesignStructuralSurfaceMemberBuilder WithPlanarElement(AdvanceDesignPlanarElement planarElement)
    {
      this.planarElement = planarElement;
      return this;
    }

    protected override void SetProperties(AdvanceDesignStructuralSurfaceMember model)
    {
      model.System = system;
      model.Polygon = polygon;
      model.PlanarElement = planarElement;
    }
  }
}
