/*
 * Adds no members beyond the base module object.
 */
namespace ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralCurveMember
{
  public sealed class AdvanceDesignHaunch : AdvanceDesignModuleObject
  { 
  }
}
