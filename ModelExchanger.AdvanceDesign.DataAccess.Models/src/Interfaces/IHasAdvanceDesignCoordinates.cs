/*
 * Exposes an object's coordinates as a read-only list, together with a read-only ImportCoordinates
 * flag.
 */
using System.Collections.Generic;
using ModelExchanger.AdvanceDesign.DataAccess.Models.StructuralElements;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.Interfaces
{
  public interface IHasAdvanceDesignCoordinates
  {
    IReadOnlyList<AdvanceDesignCoordinate> GetCoordinates();

    bool ImportCoordinates { get; }
  }
}
