/*
 * Holds start and end offsets in Y and Z; the curve member ignores them when Calculation is 0.
 */
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralCurveMember
{
  public sealed class AdvanceDesignLinearElementOffset : AdvanceDesignModuleObject
  {
    public Length OffsetY1 { get; set; }
    public Length OffsetY2 { get; set; }
    public Length OffsetZ1 { get; set; }
    public Length OffsetZ2 { get; set; }
    public int Calculation { get; set; }
  }
}
