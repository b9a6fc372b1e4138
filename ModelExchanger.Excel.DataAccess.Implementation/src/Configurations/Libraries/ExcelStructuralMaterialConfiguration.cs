/*
 * Declares how ExcelStructuralMaterial properties appear as spreadsheet columns. Each property
 * gets a position from the Order enum. The quantity-valued properties also get a header, a metric
 * and an imperial unit, and a number format. All of this setup runs in the constructor through the
 * fluent Property calls inherited from ExcelObjectCommonConfiguration.
 */
using System;
using ModelExchanger.Excel.DataAccess.Models.Libraries;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Libraries
{
    public sealed class ExcelStructuralMaterialConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralMaterial>
    {
        public ExcelStructuralMaterialConfiguration()
        {
            Property(x => x.Type).HasOrder((int)Order.Type);
            Property(x => x.Subtype).HasOrder((int)Order.Subtype);
            Property(x => x.Quality).HasOrder((int)Order.Quality);

            Property(x => x.UnitMass)
                .HasOrder((int)Order.UnitMass)
                .HasHeader("Unit mass {unit}")
                .HasUnitConfiguration(unitConfig =>
                {
                    // Each unit pairs three parts: a reader that returns the quantity in that unit
                    // as a nullable double (null when the property is null), a factory that
                    // rebuilds the quantity from such a number, and a label. For example, a metric
                    // 7850 becomes Density.FromKilogramsPerCubicMeter(7850), and null stays null.
                    unitConfig.HasMetricUnit(
                        unit => unit?.KilogramsPerCubicMeter,
                        value => value != null ? UnitsNet.Density.FromKilogramsPerCubicMeter((double)value) : (UnitsNet.Density?)null,
                        "[kg/m3]");

                    // The imperial side reads and rebuilds the same Density in pounds per cubic
                    // foot, so the number in the cell depends on the unit system while the model
                    // value does not.
                    unitConfig.HasImperialUnit(
                        unit => unit?.PoundsPerCubicFoot,
                        value => value != null ? UnitsNet.Density.FromPoundsPerCubicFoot((double)value) : (UnitsNet.Density?)null,
                        "[lb/ft3]");
                })
                .HasFormat("0.0");

            // E and G modulus share one setup: megapascals in metric, kilopounds-force per square
            // inch in imperial, and six decimals, so 210000 is shown as 210000.000000.
            Property(x => x.EModulus)
                .HasOrder((int)Order.EModulus)
                .HasHeader("E modulus {unit}")
                .HasUnitConfiguration(unitConfig =>
                {
                    unitConfig.HasMetricUnit(
                        unit => unit?.Megapascals,
                        value => value != null ? UnitsNet.Pressure.FromMegapascals((double)value) : (UnitsNet.Pressure?)null,
                        "[MPa]");

                    unitConfig.HasImperialUnit(
                        unit => unit?.KilopoundsForcePerSquareInch,
                        value => value != null ? UnitsNet.Pressure.FromKilopoundsForcePerSquareInch((double)value) : (UnitsNet.Pressure?)null,
                        "[ksi]");
                })
                .HasFormat("0.000000");

            Property(x => x.GModulus)
                .HasOrder((int)Order.GModulus)
                .HasHeader("G modulus {unit}")
                .HasUnitConfiguration(unitConfig =>
                {
                    unitConfig.HasMetricUnit(
                        unit => unit?.Megapascals,
                        value => value != null ? UnitsNet.Pressure.FromMegapascals((double)value) : (UnitsNet.Pressure?)null,
                        "[MPa]");

                    unitConfig.HasImperialUnit(
                        unit => unit?.KilopoundsForcePerSquareInch,
                        value => value != null ? UnitsNet.Pressure.FromKilopoundsForcePerSquareInch((double)value) : (UnitsNet.Pressure?)null,
                        "[ksi]");
                })
                .HasFormat("0.000000");

            // Poisson coefficient is dimensionless, so it has no unit configuration and its header
            // has no {unit} token. As a .NET format, "0.000" shows 0.3 as 0.300.
            Property(x => x.PoissonCoefficient).HasOrder((int)Order.PoissonCoefficient).HasHeader("Poisson coefficient").HasFormat("0.000");

            // The .NET scientific format "0.00E+00" keeps small coefficients readable: 0.000012 is
            // shown as 1.20E-05.
            Property(x => x.ThermalExpansion)
                .HasOrder((int)Order.ThermalExpansion)
                .HasHeader("Thermal expansion {unit}")
                .HasUnitConfiguration(unitConfig =>
                {
                    unitConfig.HasMetricUnit(
                        unit => unit?.InverseKelvin,
                        value => value != null ? UnitsNet.CoefficientOfThermalExpansion.FromInverseKelvin((double)value) : (UnitsNet.CoefficientOfThermalExpansion?)null,
                        "[1/K]");

                    unitConfig.HasImperialUnit(
                        unit => unit?.InverseDegreeFahrenheit,
                        value => value != null ? UnitsNet.CoefficientOfThermalExpansion.FromInverseDegreeFahrenheit((double)value) : (UnitsNet.CoefficientOfThermalExpansion?)null,
                        "[1/°F]");
                })
                .HasFormat("0.00E+00");

            Property(x => x.DesignProperties).HasOrder((int)Order.DesignProperties);
        }

        /// <summary>
        /// Column positions for this sheet. The values start at 2 and go up by one in property
        /// order, so a new column placed between two others needs the later values shifted.
        /// </summary>
        private enum Order
        {
            Type = 2,
            Subtype = 3,
            Quality = 4,
            UnitMass = 5,
            EModulus = 6,
            GModulus = 7,
            PoissonCoefficient = 8,
            ThermalExpansion = 9,
            DesignProperties = 10
        }
    }
}
