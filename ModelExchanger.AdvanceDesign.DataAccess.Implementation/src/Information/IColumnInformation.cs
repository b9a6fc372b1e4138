/*
 * Describes one column: its position and whether it can be read.
 */
namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Information
{
  public interface IColumnInformation
  {
    int Position { get; set; }
    bool CanBeRead { get; set; }
  }
}
