/*
 * A polygon stored as one flat length array, read three values per point.
 */
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralSurfaceMember
{
  public sealed class AdvanceDesign3DPolygon : AdvanceDesignModuleObject
  { 
    public string Element { get; set; }
    public Length[] Coordinates { get; set; }
  }
}
