/*
 * Maps structural material objects from the STRUCTURE.LIST_MAT section. Each property is bound to
 * a column position, and unit converters turn raw numbers into UnitsNet quantities.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.Libraries;

using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Configurations.Libraries
{
  public sealed class AdvanceDesignStructuralMaterialConfiguration : AdvanceDesignObjectCommonConfiguration<AdvanceDesignStructuralMaterial>
  {
    public AdvanceDesignStructuralMaterialConfiguration()
    {
      HasSection( "STRUCTURE.LIST_MAT" );

      // The positions used here are 1, 2 and 4, so this configuration maps nothing to column 3.
      Property( obj => obj.EModulus ).HasPosition( (int) Position.EModulus )
                                     .HasUnitConfiguration( ConfigurePressureUnit );

      Property( obj => obj.PoissonCoefficient ).HasPosition( (int) Position.PoissonCoefficient );

      Property( obj => obj.ThermalExpansion ).HasPosition( (int) Position.ThermalExpansion )
                                             .HasUnitConfiguration( ConfigureThermalExpansionUnit );
    }

    /// <summary>
    /// A null raw value stays null. Otherwise it is cast to double and read as pascals, so
    /// 210000000000 becomes 210 GPa.
    /// </summary>
    private void ConfigurePressureUnit( AdvanceDesignObjectUnitPropertyConfiguration<Pressure?> unitConfig )
    {
      unitConfig.HasUnit( value => value is not null
                                     ? Pressure.FromPascals( (double) value )
                                     : null );
    }

    /// <summary>
    /// The same null rule applies here. A raw 1.2E-05 becomes 1.2E-05 per kelvin.
    /// </summary>
    private void ConfigureThermalExpansionUnit( AdvanceDesignObjectUnitPropertyConfiguration<CoefficientOfThermalExpansion?> unitConfig )
    {
      unitConfig.HasUnit( value => value is not null
                                     ? CoefficientOfThermalExpansion.FromInverseKelvin( (double) value )
                                     : null );
    }

    #region Positions

    /// <summary>
    /// The enum values are column indexes. Changing a value changes which column feeds the
    /// property.
    /// </summary>
    private enum Position
    {
      EModulus = 1,
      PoissonCoefficient = 2,
      ThermalExpansion = 4
    }

    #endregion
  }
}
