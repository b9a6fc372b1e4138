/*
 * Builds a fixed catalogue of twelve structural materials (MAT1 to MAT12) and hands them back
 * through the CreateAnalysisObjects override of BaseExample<StructuralMaterial>.
 * CreateAnalysisObjects joins six private builders, one per material type, in a fixed order, so
 * the names run upward along the returned list. Each builder makes new objects with Guid.NewGuid
 * on every call, so two calls give materials with equal names but different identities. Quantities
 * are UnitsNet values: densities in kg/m³ and moduli in megapascals.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Models;

using System;
using System.Collections.Generic;
using System.Linq;

using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Example.Libraries
{
    /// <inheritdoc />
    public sealed class StructuralMaterialExample : BaseExample<StructuralMaterial>
    {
        /// <summary>
        /// Ignores the model argument; the result depends only on the builders below.
        /// </summary>
        protected override IReadOnlyCollection<StructuralMaterial> CreateAnalysisObjects(AnalysisModel model)
        {
            // The order is concrete, steel, aluminium, timber, masonry, then general. ToList runs
            // the whole chain once, so each Guid is fixed in the returned list rather than made
            // again on each enumeration.
            return CreateConcreteMaterials()
                .Concat(CreateSteelMaterials())
                .Concat(CreateAluminiumMaterials())
                .Concat(CreateTimberMaterials())
                .Concat(CreateMasonryMaterials())
                .Concat(CreateGeneralMaterials())
                .ToList();
        }

        /// <summary>
        /// Returns three concrete grades. They share density and Poisson ratio, and only the E and
        /// G moduli differ.
        /// </summary>
        private IReadOnlyCollection<StructuralMaterial> CreateConcreteMaterials()
        {
            // A plain array already implements IReadOnlyCollection<T>, so no extra wrapping is
            // needed.
            return new []
            {
                new StructuralMaterial(Guid.NewGuid(), "MAT1", MaterialType.Concrete, "C20/25")
                {
                    // G follows E / (2(1 + ν)). For C20/25 this gives 30000 / 2.4 = 12500 MPa.
                    // C25/30 gives 31500 / 2.4 = 13125, and C30/37 gives 32800 / 2.4 ≈ 13666.7,
                    // rounded to 13667.
                    UnitMass           = Density.FromKilogramsPerCubicMeter(2500),
                    EModulus           = Pressure.FromMegapascals(30000),
                    GModulus           = Pressure.FromMegapascals(12500),
                    PoissonCoefficient = 0.2,
                    ThermalExpansion   = CoefficientOfThermalExpansion.Zero
                },
                new StructuralMaterial(Guid.NewGuid(), "MAT2", MaterialType.Concrete, "C25/30")
                {
                    UnitMass           = Density.FromKilogramsPerCubicMeter(2500),
                    EModulus           = Pressure.FromMegapascals(31500),
                    GModulus           = Pressure.FromMegapascals(13125),
                    PoissonCoefficient = 0.2,
                    ThermalExpansion   = CoefficientOfThermalExpansion.Zero
                },
                new StructuralMaterial(Guid.NewGuid(), "MAT3", MaterialType.Concrete, "C30/37")
                {
                    UnitMass           = Density.FromKilogramsPerCubicMeter(2500),
                    EModulus           = Pressure.FromMegapascals(32800),
                    GModulus           = Pressure.FromMegapascals(13667),
                    PoissonCoefficient = 0.2,
                    ThermalExpansion   = CoefficientOfThermalExpansion.Zero
                }
            };
        }

        /// <summary>
        /// Returns two steel entries, MAT4 and MAT5. They differ only in Guid and name, since both
        /// are grade "S235" with the same properties.
        /// </summary>
        private IReadOnlyCollection<StructuralMaterial> CreateSteelMaterials()
        {
            return new []
            {
                new StructuralMaterial(Guid.NewGuid(), "MAT4", MaterialType.Steel, "S235")
                {
                    // 210000 / (2 × 1.3) ≈ 80769.2 gives the rounded G of 80769 MPa.
                    UnitMass           = Density.FromKilogramsPerCubicMeter(7850),
                    EModulus           = Pressure.FromMegapascals(210000),
                    GModulus           = Pressure.FromMegapascals(80769),
                    PoissonCoefficient = 0.3,
                    ThermalExpansion   = CoefficientOfThermalExpansion.Zero
                },
                new StructuralMaterial(Guid.NewGuid(), "MAT5", MaterialType.Steel, "S235")
                {
                    UnitMass           = Density.FromKilogramsPerCubicMeter(7850),
                    EModulus           = Pressure.FromMegapascals(210000),
                    GModulus           = Pressure.FromMegapascals(80769),
                    PoissonCoefficient = 0.3,
                    ThermalExpansion   = CoefficientOfThermalExpansion.Zero
                }
            };
        }

        /// <summary>
        /// Returns two aluminium alloys whose mechanical values are identical; only name, grade
        /// label and Guid tell them apart.
        /// </summary>
        private IReadOnlyCollection<StructuralMaterial> CreateAluminiumMaterials()
        {
            return new[]
            {
                new StructuralMaterial(Guid.NewGuid(), "MAT6", MaterialType.Aluminium, "EN-AW 5083")
                {
                    // 70000 / 2.6 ≈ 26923.1, rounded, gives G in MPa.
                    UnitMass           = Density.FromKilogramsPerCubicMeter(2700),
                    EModulus           = Pressure.FromMegapascals(70000),
                    GModulus           = Pressure.FromMegapascals(26923),
                    PoissonCoefficient = 0.3,
                    ThermalExpansion   = CoefficientOfThermalExpansion.Zero
                },
                new StructuralMaterial(Guid.NewGuid(), "MAT7", MaterialType.Aluminium, "EN-AW 8011A")
                {
                    UnitMass           = Density.FromKilogramsPerCubicMeter(2700),
                    EModulus           = Pressure.FromMegapascals(70000),
                    GModulus           = Pressure.FromMegapascals(26923),
                    PoissonCoefficient = 0.3,
                    ThermalExpansion   = CoefficientOfThermalExpansion.Zero
                }
            };
        }

        /// <summary>
        /// Returns three timber grades, each with its own density, E and G.
        /// </summary>
        private IReadOnlyCollection<StructuralMaterial> CreateTimberMaterials()
        {
            return new[]
            {
                new StructuralMaterial(Guid.NewGuid(), "MAT8", MaterialType.Timber, "D30 (EN 338)")
                {
                    // For timber, G is entered directly and is not derived from E and ν.
                    // PoissonCoefficient is 0 for all three entries.
                    UnitMass           = Density.FromKilogramsPerCubicMeter(640),
                    EModulus           = Pressure.FromMegapascals(11000),
                    GModulus           = Pressure.FromMegapascals(690),
                    PoissonCoefficient = 0,
                    ThermalExpansion   = CoefficientOfThermalExpansion.Zero
                },
                new StructuralMaterial(Guid.NewGuid(), "MAT9", MaterialType.Timber, "C22 (EN 338)")
                {
                    UnitMass           = Density.FromKilogramsPerCubicMeter(410),
                    EModulus           = Pressure.FromMegapascals(10000),
                    GModulus           = Pressure.FromMegapascals(630),
                    PoissonCoefficient = 0,
                    ThermalExpansion   = CoefficientOfThermalExpansion.Zero
                },
                new StructuralMaterial(Guid.NewGuid(), "MAT10", MaterialType.Timber, "GL 30c (EN 14080)")
                {
                    UnitMass           = Density.FromKilogramsPerCubicMeter(430),
                    EModulus           = Pressure.FromMegapascals(13000),
                    GModulus           = Pressure.FromMegapascals(650),
                    PoissonCoefficient = 0,
                    ThermalExpansion   = CoefficientOfThermalExpansion.Zero
                }
            };
        }

        /// <summary>
        /// Returns a single entry of type Masonry, whose grade label is also "Masonry".
        /// </summary>
        private IReadOnlyCollection<StructuralMaterial> CreateMasonryMaterials()
        {
            return new[]
            {
                new StructuralMaterial(Guid.NewGuid(), "MAT11", MaterialType.Masonry, "Masonry")
                {
                    // 3100 / (2 × 1.25) = 1240 gives G in MPa.
                    UnitMass           = Density.FromKilogramsPerCubicMeter(650),
                    EModulus           = Pressure.FromMegapascals(3100),
                    GModulus           = Pressure.FromMegapascals(1240),
                    PoissonCoefficient = 0.25,
                    ThermalExpansion   = CoefficientOfThermalExpansion.Zero
                }
            };
        }

        /// <summary>
        /// Returns one material typed MaterialType.Other, with round-number properties.
        /// </summary>
        private IReadOnlyCollection<StructuralMaterial> CreateGeneralMaterials()
        {
            return new[]
            {
                new StructuralMaterial(Guid.NewGuid(), "MAT12", MaterialType.Other, "General material")
                {
                    // MAT12 is the only material with a non-zero ThermalExpansion, set to 0.63 per
                    // kelvin. Every other material uses CoefficientOfThermalExpansion.Zero.
                    UnitMass           = Density.FromKilogramsPerCubicMeter(1000),
                    EModulus           = Pressure.FromMegapascals(10000),
                    GModulus           = Pressure.FromMegapascals(5000),
                    PoissonCoefficient = 0.5,
                    ThermalExpansion   = CoefficientOfThermalExpansion.FromInverseKelvin(0.63)
                }
            };
        }
    }
}
