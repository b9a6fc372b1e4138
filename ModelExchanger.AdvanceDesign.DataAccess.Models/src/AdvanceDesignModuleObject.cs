/*
 * Base for all read rows. It stores grouping, name and row number, and builds an identifier from
 * them unless one has been set explicitly.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.Interfaces;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models
{
  public abstract class AdvanceDesignModuleObject : IAdvanceDesignModuleObject
  {
    private string objectIdentifier;

    public string ObjectGrouping { get; set; }
    public string ObjectName { get; set; }

    private string DefaultObjectIdentifier => $"{ObjectGrouping} - Row #{RowNumber} - {ObjectName}";
    public virtual string ObjectIdentifier
    {
      get
      {
        // A null, empty or whitespace value falls back to the default, e.g. grouping "Nodes", row
        // 4 and name "N1" give "Nodes - Row #4 - N1".
        if (!string.IsNullOrWhiteSpace(objectIdentifier))
          return objectIdentifier;

        return DefaultObjectIdentifier;
      }
      set => objectIdentifier = value;
    }
    public int RowNumber { get; set; }

    /// <summary>
    /// Name is an alias for ObjectName.
    /// </summary>
    public string Name
    {
      get => ObjectName;
      set => ObjectName = value;
    }
  }
}
