/*
 * Declares a single call that takes an Advance Design model and returns one.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.Interfaces;

public interface IAdvanceDesignRetrieverService
{
    AdvanceDesignModel RetrieveAllObjects(AdvanceDesignModel model);
}
