namespace ModelExchanger.AdvanceDesign.DataAccess.Models.Interfaces
{
  /// <summary>
  /// A module object that is converted into an analysis object of its own; subtypes read only to
  /// build such objects do not implement it.
  /// </summary>
  public interface IAdvanceDesignObject : IAdvanceDesignModuleObject
  {
  }
}
