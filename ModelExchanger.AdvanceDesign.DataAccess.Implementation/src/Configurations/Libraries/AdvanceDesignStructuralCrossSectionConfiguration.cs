/*
 * Configures structural cross-section objects through the common object configuration and declares
 * a dependency on structural material objects.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.Libraries;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Configurations.Libraries
{
  public sealed class AdvanceDesignStructuralCrossSectionConfiguration : AdvanceDesignObjectCommonConfiguration<AdvanceDesignStructuralCrossSection>
  {
    public AdvanceDesignStructuralCrossSectionConfiguration()
    {
      DependsOn( typeof(AdvanceDesignStructuralMaterial) );
    }
  }
}
