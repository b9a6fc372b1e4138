/*
 * Configures the storey sheet, which applies from version 1.0.5, with one height column at
 * position 2 written to three decimals (3.2 becomes 3.200) in the configured length unit.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.StructuralElements
{
    using Models;
    using Models.StructuralElements;
    using System;

    public sealed class ExcelStructuralStoreyConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralStorey>
    {
        public ExcelStructuralStoreyConfiguration()
        {
            IsVersionedFrom(new Version(1, 0, 5));

            Property(x => x.HeightLevel)
                .HasOrder(2)
                .HasHeader("Height level {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet);
        }
    }
}
