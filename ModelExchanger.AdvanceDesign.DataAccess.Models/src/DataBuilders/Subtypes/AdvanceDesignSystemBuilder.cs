/*
 * Builds a system whose only setting is its name, which defaults to "Structure" unless
 * WithSystemName replaces it. SetProperties copies the name onto the model as given, null
 * included.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.DataBuilders.Subtypes
{
  public sealed class AdvanceDesignSystemBuilder : AdvanceDesignObjectBuilderBase<AdvanceDesignSystem, AdvanceDesignSystemBuilder>
  {
    private string systemName = "Structure";

    public AdvanceDesignSystemBuilder WithSystemName(string systemName)
    {
      this.systemName = systemName;
      return this;
    }

    protected override void SetProperties(AdvanceDesignSystem model)
    {
      model.SystemName = systemName;
    }
  }
}
