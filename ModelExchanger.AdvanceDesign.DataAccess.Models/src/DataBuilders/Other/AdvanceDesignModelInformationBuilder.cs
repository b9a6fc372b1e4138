/*
 * Holds a title set through WithTitle and copies it onto the model in SetProperties. Without a
 * WithTitle call, the model's Title is set to null.
 */
namespace ModelExchanger.AdvanceDesign.DataAccess.Models.DataBuilders.Other
{
  public sealed class AdvanceDesignModelInformationBuilder : AdvanceDesignObjectBuilderBase<AdvanceDesignModelInformation, AdvanceDesignModelInformationBuilder>
  {
    private string title;

    public AdvanceDesignModelInformationBuilder WithTitle(string title)
    {
      this.title = title;
      return this;
    }

    protected override void SetProperties(AdvanceDesignModelInformation model)
    {
      model.Title = title;
    }
  }
}
