/*
 * Stores a material's elastic modulus, Poisson coefficient and thermal expansion. It classifies
 * the material as timber, concrete, steel or other from the first two of these.
 */
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Enums;
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.Libraries
{
  public sealed class AdvanceDesignStructuralMaterial : AdvanceDesignObjectBase
  {
    public Pressure? EModulus { get; set; }
    public double? PoissonCoefficient { get; set; }
    public CoefficientOfThermalExpansion? ThermalExpansion { get; set; }

    public MaterialType Type
    {
      get
      {
        // Both values go through Guard before use. ThermalExpansion plays no part in the
        // classification.
        Guard.IsNotNull(EModulus, nameof(EModulus));
        Guard.IsNotNull(PoissonCoefficient, nameof(PoissonCoefficient));
          
        var eModulus = EModulus.Value.Megapascals;

        return DetermineMaterialType(eModulus);
      }
    }

    private MaterialType DetermineMaterialType(double eModulus)
    {
      // The Poisson coefficient must match exactly, and the modulus bounds are inclusive and in
      // megapascals. For example, 0.2 with 35000 MPa gives Concrete, while 0.25, or 0.2 with 70000
      // MPa, falls through to Other.
      if (PoissonCoefficient is 0 &&
         eModulus >= 5000 && eModulus <= 30000)
      { 
        return MaterialType.Timber;
      }

      if (PoissonCoefficient is 0.2 &&
         eModulus >= 8000 && eModulus <= 60000)
      {
        return MaterialType.Concrete;
      }

      if (PoissonCoefficient is 0.3 &&
         eModulus >= 190000 && eModulus <= 220000)
      {
        return MaterialType.Steel;
      }

      return MaterialType.Other;
    }
  }
}
