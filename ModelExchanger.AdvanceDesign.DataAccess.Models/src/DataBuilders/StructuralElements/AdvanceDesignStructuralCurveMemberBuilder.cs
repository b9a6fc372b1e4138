/*
 * Assembles a curve member from five parts that are built beforehand: a 3D segment, a linear
 * element, a node, a system and an offset. Each part is set by its own With* method, which stores
 * the reference and returns the builder. No part has a default, so any part that was never set
 * reaches the model as null when SetProperties copies them. Parts are assigned by reference, so
 * one part object handed to several builders is shared by every member they fill.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.StructuralElements;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralCurveMember;
using StructuralCurveMemberBuilder = ModelExchanger.AdvanceDesign.DataAccess.Models.DataBuilders.Subtypes.StructuralCurveMember;
namespace ModelExchanger.AdvanceDesign.DataAccess.Models.DataBuilders.StructuralElements
{
  public sealed class AdvanceDesignStructuralCurveMemberBuilder : AdvanceDesignObjectBuilderBase<AdvanceDesignStructuralCurveMember, AdvanceDesignStructuralCurveMemberBuilder>
  {
    /// <summary>
    /// All five fields start null, and nothing checks that they were set before SetProperties runs.
    /// </summary>
    private AdvanceDesign3DSegment segment;
    private AdvanceDesignLinearElement linearElement;
    private AdvanceDesignNode node;
    private AdvanceDesignSystem system;
    private AdvanceDesignLinearElementOffset offset;

    public AdvanceDesignStructuralCurveMemberBuilder WithSegment(AdvanceDesign3DSegment segment)
    {
      this.segment = segment;
      return this;
    }

    public AdvanceDesignStructuralCurveMemberBuilder WithLinearElement(AdvanceDesignLinearElement linearElement)
    {
      this.linearElement = linearElement;
      return this;
    }

    public AdvanceDesignStructuralCurveMemberBuilder WithNode(AdvanceDesignNode node)
    {
      this.node = node;
      return this;
    }

    public AdvanceDesignStructuralCurveMemberBuilder WithSystem(AdvanceDesignSystem system)
    {
      this.system = system;
      return this;
    }

    public AdvanceDesignStructuralCurveMemberBuilder WithOffset(AdvanceDesignLinearElementOffset offset)
    {
      this.offset = offset;
      return this;
    }

    protected override void SetProperties(AdvanceDesignStructuralCurveMember model)
    {
      model.Segment = segment;
      model.LinearElement = linearElement;
      model.Node = node;
      model.System = system;
      model.Offset = offset;
    }
  }
}
