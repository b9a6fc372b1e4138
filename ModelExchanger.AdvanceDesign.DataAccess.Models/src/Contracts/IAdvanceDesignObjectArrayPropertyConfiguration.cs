namespace ModelExchanger.AdvanceDesign.DataAccess.Contracts
{
  public interface IAdvanceDesignObjectArrayPropertyConfiguration
  {
    /// <summary>
    /// How many columns at the row end follow the array and are not part of it.
    /// </summary>
    int PositionsAfterArray { get; }
  }
}
