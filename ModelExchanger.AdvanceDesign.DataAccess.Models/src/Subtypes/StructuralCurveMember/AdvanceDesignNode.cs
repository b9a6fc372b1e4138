/*
 * A point with three optional lengths, used by a curve member as its PointZ axis reference.
 */
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralCurveMember
{
  public sealed class AdvanceDesignNode : AdvanceDesignModuleObject
  {
    public Length? CoordinateX { get; set; }
    public Length? CoordinateY { get; set; }
    public Length? CoordinateZ { get; set; }
  }
}
