/*
 * Replaces the inherited identifier with the row number alone, e.g. "Row #7". Any attempt to set
 * the identifier throws NotSupportedException.
 */
using System;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Interfaces;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models
{
  public abstract class AdvanceDesignObjectBase : AdvanceDesignModuleObject, IAdvanceDesignObject
  {
    public override string ObjectIdentifier
    {
      get => $"Row #{RowNumber}";
      set => throw new NotSupportedException("Setting object identifier is not supported in IAdvanceDesignObject.");
    }
  }
}
