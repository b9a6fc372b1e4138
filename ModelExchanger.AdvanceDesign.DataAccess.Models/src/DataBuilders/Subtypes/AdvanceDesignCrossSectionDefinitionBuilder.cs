/*
 * Fluent builder for cross-section definitions. Each With method stores a value and returns the
 * builder for chaining, and SetProperties copies both values onto the model.
 */
using System;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.DataBuilders.Subtypes
{
  public sealed class AdvanceDesignCrossSectionDefinitionBuilder : AdvanceDesignObjectBuilderBase<AdvanceDesignCrossSectionDefinition, AdvanceDesignCrossSectionDefinitionBuilder>
  {
    /// <summary>
    /// With the default type "F" and no parameters, the built definition reports CoordinatesCount 0
    /// and yields no points.
    /// </summary>
    private string type = "F";
    private double[] parameters = new double[0];

    public AdvanceDesignCrossSectionDefinitionBuilder WithType(string type)
    {
      this.type = type;
      return this;
    }

    public AdvanceDesignCrossSectionDefinitionBuilder WithParameters(params double[] parameters)
    {
      this.parameters = parameters;
      return this;
    }

    protected override void SetProperties(AdvanceDesignCrossSectionDefinition model)
    {
      model.Type = type;
      model.Parameters = parameters;
    }
  }
}
