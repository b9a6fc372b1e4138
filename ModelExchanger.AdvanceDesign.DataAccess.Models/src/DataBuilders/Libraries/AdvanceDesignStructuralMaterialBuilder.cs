/*
 * Builds a material whose elastic modulus, Poisson coefficient and thermal expansion are seeded
 * from Random when the builder is constructed, so the model gets values even when no With* method
 * is called. Later With* calls overwrite those seeds before SetProperties copies the three fields
 * onto the model.
 */
using System;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Libraries;
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.DataAccess.Models.DataBuilders.Libraries
{
  public sealed class AdvanceDesignStructuralMaterialBuilder : AdvanceDesignObjectBuilderBase<AdvanceDesignStructuralMaterial, AdvanceDesignStructuralMaterialBuilder>
  {
    private Pressure eModulus;
    private double poissonCoefficient;
    private CoefficientOfThermalExpansion thermalExpansion;

    public AdvanceDesignStructuralMaterialBuilder()
    {
      WithEModulus(Random.Next());
      WithPoissonCoefficient(Random.NextDouble());
      WithThermalExpansion(Random.Next());
    }

    public AdvanceDesignStructuralMaterialBuilder WithPoissonCoefficient(double value)
    {
      poissonCoefficient = value;
      return this;
    }

    public AdvanceDesignStructuralMaterialBuilder WithEModulus(double valueInMegaPascals)
    {
      // The number is taken as megapascals: 210000 becomes a Pressure of 210000 MPa.
      eModulus = Pressure.FromMegapascals(valueInMegaPascals);
      return this;
    }

    public AdvanceDesignStructuralMaterialBuilder WithThermalExpansion(double valueInInverseKelvin)
    {
      // The number is taken as inverse kelvin, so 1.2E-05 means 1.2E-05 per kelvin.
      thermalExpansion = CoefficientOfThermalExpansion.FromInverseKelvin(valueInInverseKelvin);
      return this;
    }

    protected override void SetProperties(AdvanceDesignStructuralMaterial model)
    {
      model.EModulus = eModulus;
      model.PoissonCoefficient = poissonCoefficient;
      model.ThermalExpansion = thermalExpansion;
    }
  }
}
