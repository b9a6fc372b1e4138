/*
 * A straight segment whose two ends are stored as six optional lengths. Each end is assembled into
 * a coordinate on request, and the length is the distance between the two ends.
 */
using GarveNor.CodeContracts;
using ModelExchanger.AdvanceDesign.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralCurveMember
{
  public sealed class AdvanceDesign3DSegment : AdvanceDesignModuleObject
  {
    public string Element { get; set; }
    public Length? PositionX1 { get; set; }
    public Length? PositionY1 { get; set; }
    public Length? PositionZ1 { get; set; }
    public Length? PositionX2 { get; set; }
    public Length? PositionY2 { get; set; }
    public Length? PositionZ2 { get; set; }
    /// <summary>
    /// For example, ends (0,0,0) m and (3,4,0) m give 5 m. Reading the length needs all six
    /// positions set.
    /// </summary>
    public Length Length => (GetCoordinate1() - GetCoordinate2()).Length;

    public AdvanceDesignCoordinate GetCoordinate1()
    {
      // Each axis is checked with Guard before its .Value is read.
      Guard.IsNotNull(PositionX1, nameof(PositionX1));
      Guard.IsNotNull(PositionY1, nameof(PositionY1));
      Guard.IsNotNull(PositionZ1, nameof(PositionZ1));

      return new AdvanceDesignCoordinate(PositionX1.Value, PositionY1.Value, PositionZ1.Value);
    }

    public AdvanceDesignCoordinate GetCoordinate2()
    {
      Guard.IsNotNull(PositionX2, nameof(PositionX2));
      Guard.IsNotNull(PositionY2, nameof(PositionY2));
      Guard.IsNotNull(PositionZ2, nameof(PositionZ2));

      return new AdvanceDesignCoordinate(PositionX2.Value, PositionY2.Value, PositionZ2.Value);
    }
  }
}
