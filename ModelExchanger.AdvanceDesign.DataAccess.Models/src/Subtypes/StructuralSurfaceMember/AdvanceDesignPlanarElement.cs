/*
 * Stores one planar element's settings. The surface member takes its thickness, its offset as the
 * Z eccentricity, and its custom name and name for its own name.
 */
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralSurfaceMember
{
  public sealed class AdvanceDesignPlanarElement : AdvanceDesignModuleObject
  {
    public Length Thickness { get; set; }
    public string Material { get; set; }
    public double SlopeX { get; set; }
    public double SlopeY { get; set; }
    public string CustomName { get; set; }
    public Length Offset { get; set; }
    public int Calculation { get; set; }
    public string MasterSystem { get; set; }
  }
}
