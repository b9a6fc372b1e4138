/*
 * Adds a settable row number to the identifier and name contracts of a module object.
 */
using GarveNor;
using GarveNor.FluentValidation;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.Interfaces
{
  public interface IAdvanceDesignModuleObject : IObjectIdentifier, IHasName
  {
    int RowNumber { get; set; }
  }
}
