/*
 * Combines models by building a new model from the concatenated objects and validation results,
 * rejecting null arguments first.
 */
namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation
{
    using ModelExchanger.AdvanceDesign.DataAccess.Contracts;
    using ModelExchanger.AdvanceDesign.DataAccess.Models;
    using System.Linq;
    using static GarveNor.CodeContracts.Guard;

    /// <summary>
    /// <see cref="IAdvanceDesignModelService"/> implementation.
    /// </summary>
    public sealed class AdvanceDesignModelService : IAdvanceDesignModelService
    {
        /// <inheritdoc/>
        public AdvanceDesignModel Merge(AdvanceDesignModel model1, AdvanceDesignModel model2)
        {
            model1.IsNotNull(nameof(model1));
            model2.IsNotNull(nameof(model2));

            // Order is kept with model1's entries first, and duplicates are not removed, so
            // merging a model with itself doubles every object and result.
            return new AdvanceDesignModel(
                model1.Objects.Concat(model2.Objects).ToArray(),
                model1.ValidationResults.Concat(model2.ValidationResults).ToArray());
        }

        /// <inheritdoc/>
        public AdvanceDesignModel AddItems(AdvanceDesignModel model, System.Collections.Generic.IReadOnlyCollection<Models.Interfaces.IAdvanceDesignModuleObject> items)
        {
            model.IsNotNull(nameof(model));
            items.IsNotNull(nameof(items));

            // Only the objects grow; the model's validation results are passed on unchanged.
            return new AdvanceDesignModel(
                model.Objects.Concat(items).ToArray(),
                model.ValidationResults);
        }
    }
}
