/*
 * Stores the text references and rotation of one linear element; the curve member uses the
 * rotation in its axis adjustment.
 */
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralCurveMember
{
  public sealed class AdvanceDesignLinearElement : AdvanceDesignModuleObject
  { 
    public string Node { get; set; }
    public Angle Rotation { get; set; }
    public string Material { get; set; }
    public string CrossSectionStart { get; set; }
    public string CrossSectionEnd { get; set; }
    public string CustomName { get; set; }
    public string MasterSystem { get; set; }
    /// <summary>
    /// For example, start "IPE200" with material "S235" gives "IPE200_S235".
    /// </summary>
    public string CrossSectionStartName => $"{CrossSectionStart}_{Material}";
    public string CrossSectionEndName => $"{CrossSectionEnd}_{Material}";
  }
}
