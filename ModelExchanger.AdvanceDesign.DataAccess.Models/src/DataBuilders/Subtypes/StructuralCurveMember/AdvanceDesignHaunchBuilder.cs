/*
 * Builds a haunch without setting anything: SetProperties is empty, so the model keeps whatever
 * values it has when created.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralCurveMember;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.DataBuilders.Subtypes.StructuralCurveMember
{
  public sealed class AdvanceDesignHaunchBuilder : AdvanceDesignObjectBuilderBase<AdvanceDesignHaunch,
    AdvanceDesignHaunchBuilder>
  {
    protected override void SetProperties(AdvanceDesignHaunch model)
    {
    }
  }
}
