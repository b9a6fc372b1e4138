/*
 * Lists the value types the readers support: string, double and integer.
 */
namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Readers.Infrastructure
{
  public enum AdvanceDesignReaderSupportedTypes
  {
    String,
    Double,
    Integer
  }
}
