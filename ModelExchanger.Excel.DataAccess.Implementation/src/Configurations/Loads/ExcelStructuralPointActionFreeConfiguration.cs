/*
 * Maps free point actions, which carry X, Y, Z coordinates rather than node or member references.
 * Type, direction, value and vector come first, followed by a load case reference, the three
 * coordinates and their coordinate system. Every position comes from the private Order enum. Load
 * cases are declared as a dependency because each row references one.
 */
using System;
using ModelExchanger.Excel.DataAccess.Models.Attributes;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Loads
{
    /// <summary>
    /// Represents Excel configuration for <see cref="ExcelStructuralPointActionFree"/> class.
    /// </summary>
    public sealed class ExcelStructuralPointActionFreeConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralPointActionFree>
    {
        /// <summary>
        /// Shared three-decimal format for the three coordinate columns, so a coordinate of 2.5
        /// shows as 2.500.
        /// </summary>
        private const string lengthFormat = "0.000";

        public ExcelStructuralPointActionFreeConfiguration()
        {
            DependsOn(typeof(ExcelStructuralLoadCase));

            Property(x => x.Type)
                .HasOrder((int)Order.Type);

            Property(x => x.Direction)
                .HasOrder((int)Order.Direction);

            // Value pairs the {unit} header placeholder with the kilonewton or kilopound-force
            // unit configuration and shows two decimals, so 12.345 becomes 12.35.
            Property(x => x.Value)
                .HasOrder((int)Order.Value)
                .HasHeader("Value {unit}")
                .HasFormat("0.00")
                .HasUnitConfiguration(ConfigureForceUnitWithKilonewtonsAndKilopoundsForce);

            // Same vector mapping as the fixed point action, but placed at order 5, right after
            // Value. It is read as a string and versioned from 2.0.0.
            Property(x => x.DirectionVector)
                .HasOrder((int)Order.Vector)
                .HasHeader("Vector (X;Y;Z) {unit}")
                .HasUnitConfiguration(config => config.HasUnitHeader("[kN]", "[k]"))
                .ShouldBeReadAs(typeof(string))
                .IsVersionedFrom(new Version(2, 0, 0));

            Property(x => x.LoadCase)
                .HasOrder((int)Order.LoadCase)
                .HasReferenceTo(typeof(ExcelStructuralLoadCase), ReferencesMode.ReferencesOne, ';');

            Property(x => x.X)
                .HasOrder((int)Order.X)
                .HasHeader("Coordinate X {unit}")
                .HasFormat(lengthFormat)
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet);

            Property(x => x.Y)
                .HasOrder((int)Order.Y)
                .HasHeader("Coordinate Y {unit}")
                .HasFormat(lengthFormat)
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet);

            Property(x => x.Z)
                .HasOrder((int)Order.Z)
                .HasHeader("Coordinate Z {unit}")
                .HasFormat(lengthFormat)
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet);

            Property(x => x.CoordinateSystem)
                .HasOrder((int)Order.CoordinateSystem);
        }

        /// <summary>
        /// Excel file must contains header properties with following orders:
        /// </summary>
        private enum Order
        {
            Type = 2,
            Direction = 3,
            Value = 4,
            Vector = 5,
            /// <summary>
            /// LoadCase jumps from 5 to 9, so orders 6 to 8 are not assigned by this layout.
            /// </summary>
            LoadCase = 9,
            X = 10,
            Y = 11,
            Z = 12,
            CoordinateSystem = 13
        }
    }
}
