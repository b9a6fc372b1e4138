/*
 * Describes how structural nodes are laid out as one row each, with X, Y and Z coordinates in
 * columns 2, 3 and 4. Every coordinate gets the same chain: a header containing {unit}, the plain
 * length unit configuration and a three-decimal format. Unlike the edge support configuration, it
 * declares no sheet dependency and no version gate.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.StructuralElements
{
    using Models;
    using Models.Attributes;
    using Models.StructuralElements;
    using UnitsNet;

    /// <summary>
    /// Maps a structural node to one sheet row holding its X, Y and Z coordinates.
    /// </summary>
    public sealed class ExcelStructuralPointConnectionConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralPointConnection>
    {
        private enum Order
        {
            X = 2,
            Y = 3,
            Z = 4
        }

        public ExcelStructuralPointConnectionConfiguration()
        {
            // The three-decimal format writes a coordinate of 12.3456 as 12.346. Here the unit
            // configuration is set before the format, the reverse of the order used in the edge
            // support file.
            Property(x => x.X)
                .HasOrder((int)Order.X)
                .HasHeader("Coordinate X {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet)
                .HasFormat("0.000");

            Property(x => x.Y)
                .HasOrder((int)Order.Y)
                .HasHeader("Coordinate Y {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet)
                .HasFormat("0.000");

            Property(x => x.Z)
                .HasOrder((int)Order.Z)
                .HasHeader("Coordinate Z {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet)
                .HasFormat("0.000");
        }
    }
}
