/*
 * Base for fluent builders of module objects. CreateModel makes a new instance, copies the
 * builder's Name onto it, then lets the subclass fill the remaining properties.
 */
using GarveNor.DataBuilders;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.DataBuilders
{
  public abstract class AdvanceDesignObjectBuilderBase<TModel, TBuilder> : BuilderBase<TModel, TBuilder>
      where TModel : AdvanceDesignModuleObject, new()
      where TBuilder : AdvanceDesignObjectBuilderBase<TModel, TBuilder>, new()
  {
    /// <summary>
    /// Sealed, so every subclass keeps the same order: the name is set first, then SetProperties
    /// runs.
    /// </summary>
    protected sealed override TModel CreateModel()
    {
      var model = new TModel();
      model.Name = Name;
      SetProperties(model);

      return model;
    }

    protected abstract void SetProperties(TModel model);

    protected override string NamePrefix => string.Empty;
  }
}
