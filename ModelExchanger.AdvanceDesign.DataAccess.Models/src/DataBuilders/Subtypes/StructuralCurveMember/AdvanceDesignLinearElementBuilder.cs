/*
 * Builds a linear element from a material name, start and end cross-section names, a master
 * system, a node reference and a rotation. All of these have fixed defaults, so a model can be
 * filled without any With* call. SetProperties copies the six values onto the model.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralCurveMember;
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.DataBuilders.Subtypes.StructuralCurveMember
{
  public sealed class AdvanceDesignLinearElementBuilder : AdvanceDesignObjectBuilderBase<AdvanceDesignLinearElement,
    AdvanceDesignLinearElementBuilder>
  {
    private string material = "S235";
    /// <summary>
    /// Start and end default to the same section name, so both ends match unless one of them is
    /// changed.
    /// </summary>
    private string crossSectionStart = "IPE400";
    private string crossSectionEnd = "IPE400";
    private string masterSystem = "0";
    private string node = "0";
    private Angle rotation = Angle.Zero;

    public AdvanceDesignLinearElementBuilder WithCrossSection(string crossSection)
    {
      // This sets both ends at once, so call order matters.
      // WithCrossSectionStart("A").WithCrossSection("B") leaves both ends "B", while
      // WithCrossSection("B").WithCrossSectionStart("A") leaves start "A" and end "B".
      crossSectionStart = crossSection;
      crossSectionEnd = crossSection;
      return this;
    }

    public AdvanceDesignLinearElementBuilder WithCrossSectionStart(string crossSection)
    {
      crossSectionStart = crossSection;
      return this;
    }

    public AdvanceDesignLinearElementBuilder WithCrossSectionEnd(string crossSection)
    {
      crossSectionEnd = crossSection;
      return this;
    }

    public AdvanceDesignLinearElementBuilder WithMasterSystem(string masterSystem)
    {
      this.masterSystem = masterSystem;
      return this;
    }

    public AdvanceDesignLinearElementBuilder WithNode(string node)
    {
      this.node = node;
      return this;
    }

    public AdvanceDesignLinearElementBuilder WithMaterial(string material)
    {
      this.material = material;
      return this;
    }

    public AdvanceDesignLinearElementBuilder WithRotation(Angle rotation)
    {
      this.rotation = rotation;
      return this;
    }

    protected override void SetProperties(AdvanceDesignLinearElement model)
    {
      model.Node = node;
      model.MasterSystem = masterSystem;
      model.Material = material;
      model.CrossSectionStart = crossSectionStart;
      model.CrossSectionEnd = crossSectionEnd;
      model.Rotation = rotation;
    }
  }
}
