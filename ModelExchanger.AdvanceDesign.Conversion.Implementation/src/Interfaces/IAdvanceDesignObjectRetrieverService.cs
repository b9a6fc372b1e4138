/*
 * Declares a step that takes and returns an Advance Design model, with an integer Order.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.Interfaces;

public interface IAdvanceDesignObjectRetrieverService
{
    AdvanceDesignModel RetrieveObjects(AdvanceDesignModel model);

    int Order { get; }
}
