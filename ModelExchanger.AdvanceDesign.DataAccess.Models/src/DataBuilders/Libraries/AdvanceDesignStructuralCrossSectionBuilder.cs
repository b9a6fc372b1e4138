/*
 * Collects cross-section settings through chained With* and AsType calls, each storing one value
 * and returning the same builder. SetProperties then copies all seven fields onto the model. Every
 * setting starts from a default except the polygon definitions, which stay null until
 * WithPolygonDefinitions is called, so all settings must be made before the model is filled.
 */
using System.Linq;
using UnitsNet;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Libraries;
using ModelExchanger.Shared.Models;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.DataBuilders.Libraries
{
  public sealed class AdvanceDesignStructuralCrossSectionBuilder : AdvanceDesignObjectBuilderBase<AdvanceDesignStructuralCrossSection, AdvanceDesignStructuralCrossSectionBuilder>
  {
    private string profile = "IPE400";
    private string material = "S235";
    private CrossSectionType crossSectionType = CrossSectionType.Manufactured;
    /// <summary>
    /// Starts as an empty array rather than null, so a model filled without WithParameters gets a
    /// zero-length Parameters.
    /// </summary>
    private Length[] parameters = new Length[0];
    private ProfileLibraryId shape = ProfileLibraryId.ISection;
    private FormCode formCode = FormCode.ISection;
    private AdvanceDesignPolygonDefinition[] polygonDefinitions;

    public AdvanceDesignStructuralCrossSectionBuilder WithParameters(params double[] parameters)
    {
      // Each number is read as millimetres: WithParameters(400, 180) stores 400 mm and 180 mm.
      // ToArray makes a fresh array, so a later call leaves Parameters on an already filled model
      // alone.
      this.parameters = parameters.Select(val => Length.FromMillimeters(val)).ToArray();
      return this;
    }

    public AdvanceDesignStructuralCrossSectionBuilder WithShape(ProfileLibraryId shape)
    {
      this.shape = shape;
      return this;
    }

    public AdvanceDesignStructuralCrossSectionBuilder WithPolygonDefinitions(params AdvanceDesignPolygonDefinition[] polygonDefinitions)
    {
      // The params array is kept as passed. A call with no arguments gives an empty array, not
      // null, and an array the caller passes in is shared with the model.
      this.polygonDefinitions = polygonDefinitions;
      return this;
    }

    public AdvanceDesignStructuralCrossSectionBuilder WithProfile(string profile)
    {
      this.profile = profile;
      return this;
    }

    public AdvanceDesignStructuralCrossSectionBuilder WithMaterial(string material)
    {
      this.material = material;
      return this;
    }

    public AdvanceDesignStructuralCrossSectionBuilder WithFormCode(FormCode formCode)
    {
      this.formCode = formCode;
      return this;
    }

    public AdvanceDesignStructuralCrossSectionBuilder AsType(CrossSectionType crossSectionType)
    {
      this.crossSectionType = crossSectionType;
      return this;
    }

    protected override void SetProperties(AdvanceDesignStructuralCrossSection model)
    {
      model.Parameters = parameters;
      model.Shape = shape;
      model.Material = material;
      model.CrossSectionType = crossSectionType;
      model.Profile = profile;
      model.FormCode = formCode;
      model.PolygonDefinitions = polygonDefinitions;
    }
  }
}
