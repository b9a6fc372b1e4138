/*
 * Builds a polygon from an element tag, which defaults to "ELT_SRF", and a flat list of coordinate
 * numbers read as metres. SetProperties copies both onto the model.
 */
using System.Linq;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralSurfaceMember;
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.DataBuilders.Subtypes.StructuralSurfaceMember
{
  public sealed class AdvanceDesign3DPolygonBuilder : AdvanceDesignObjectBuilderBase<AdvanceDesign3DPolygon,
    AdvanceDesign3DPolygonBuilder>
  {
    private string element = "ELT_SRF";
    private Length[] coordinates = new Length[0];

    public AdvanceDesign3DPolygonBuilder WithElement(string element)
    {
      this.element = element;
      return this;
    }

    public AdvanceDesign3DPolygonBuilder WithCoordinates(params double[] coordinates)
    {
      // Numbers keep the order given, and their count is not checked here, so
      // WithCoordinates(0,0,0, 5,0,0) yields six lengths. Each call makes a fresh array.
      this.coordinates = coordinates.Select(val => Length.FromMeters(val)).ToArray();
      return this;
    }

    protected override void SetProperties(AdvanceDesign3DPolygon model)
    {
      model.Element = element;
      model.Coordinates = coordinates;
    }
  }
}
