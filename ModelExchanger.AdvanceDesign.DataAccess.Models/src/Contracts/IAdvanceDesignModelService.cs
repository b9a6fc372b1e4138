using System.Collections.Generic;
using ModelExchanger.AdvanceDesign.DataAccess.Models;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Interfaces;

namespace ModelExchanger.AdvanceDesign.DataAccess.Contracts
{
  public interface IAdvanceDesignModelService
  {
    /// <summary>
    /// Returns a new model holding the objects and validation results of both models.
    /// </summary>
    AdvanceDesignModel Merge(AdvanceDesignModel model1, AdvanceDesignModel model2);

    /// <summary>
    /// Returns a new model holding the model's objects followed by the items.
    /// </summary>
    AdvanceDesignModel AddItems(AdvanceDesignModel model, IReadOnlyCollection<IAdvanceDesignModuleObject> items);
  }
}
