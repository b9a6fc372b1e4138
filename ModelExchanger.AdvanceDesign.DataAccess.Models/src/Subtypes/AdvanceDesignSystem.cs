/*
 * A named system row; curve and surface members use SystemName as their layer.
 */
namespace ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes
{
  public sealed class AdvanceDesignSystem : AdvanceDesignModuleObject
  {
    public string SystemName { get; set; }
  }
}
