/*
 * Configures the columns for ExcelStructuralSurfaceActionFree: their order, headers, units and a
 * reference to one load case. The three coordinate columns use a shared length-array unit helper.
 * Q is read as a string and carries only unit header labels, with no conversion. The component
 * properties of Q are registered with the same header and unit labels, but they are excluded from
 * both import and export.
 */
using ModelExchanger.Excel.DataAccess.Models.Attributes;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Loads
{
    public sealed class ExcelStructuralSurfaceActionFreeConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralSurfaceActionFree>
    {
        /// <summary>
        /// Positions start at 2 and rise by one, so Q is 5, LoadCase is 6 and Location is 12,
        /// whatever the order of the Property calls below.
        /// </summary>
        private enum Order
        {
            Direction = 2,
            Type,
            Distribution,
            Q,
            LoadCase,
            CoordinatesX,
            CoordinatesY,
            CoordinatesZ,
            EdgeShapes,
            CoordinateSystem,
            Location
        }

        public ExcelStructuralSurfaceActionFreeConfiguration()
        {
            // The load case type is declared as a dependency because the LoadCase column
            // references it.
            DependsOn(typeof (ExcelStructuralLoadCase));

            Property(x => x.Direction).HasOrder((int) Order.Direction);
            Property(x => x.Type).HasOrder((int) Order.Type);
            Property(x => x.Distribution).HasOrder((int) Order.Distribution);
            // Each load cell points to one ExcelStructuralLoadCase.
            Property(x => x.LoadCase)
                .HasOrder((int) Order.LoadCase)
                .HasReferenceTo(typeof(ExcelStructuralLoadCase), ReferencesMode.ReferencesOne);
            // The X, Y and Z coordinate columns share one unit helper and differ only in position
            // and header.
            Property(x => x.CoordinatesX)
                .HasOrder((int) Order.CoordinatesX)
                .HasHeader("Coordinate X {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitArrayWithMetersAndFeet);
            Property(x => x.CoordinatesY)
                .HasOrder((int) Order.CoordinatesY)
                .HasHeader("Coordinate Y {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitArrayWithMetersAndFeet);
            Property(x => x.CoordinatesZ)
                .HasOrder((int) Order.CoordinatesZ)
                .HasHeader("Coordinate Z {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitArrayWithMetersAndFeet);
            Property(x => x.EdgeShapes)
                .HasOrder((int) Order.EdgeShapes)
                .HasHeader("Edges");
            // CoordinateSystem and Location take only a position, with no header or unit settings.
            Property(x => x.CoordinateSystem).HasOrder((int) Order.CoordinateSystem);
            Property(x => x.Location).HasOrder((int) Order.Location);

            // Q is configured last in the code but sits at position 5 through Order.Q.
            // HasUnitHeader supplies only the metric and imperial labels "[kN/m2]" and "[k/ft2]",
            // and the value is read as a string.
            Property(x => x.Q)
                .HasOrder((int) Order.Q)
                .HasHeader("q {unit}")
                .HasUnitConfiguration(unitConfig => unitConfig.HasUnitHeader("[kN/m2]", "[k/ft2]"))
                .ShouldBeReadAs(typeof(string));

            // The six value and index parts of Q below repeat the header and unit labels but set
            // no order, and import and export are both switched off for each.
            Property(x => x.Q.ValueFirst)
                .ShouldImport(false)
                .ShouldExport(false)
                .HasHeader("q {unit}")
                .HasUnitConfiguration(unitConfig => unitConfig.HasUnitHeader("[kN/m2]", "[k/ft2]"));

            Property(x => x.Q.ValueSecond)
                .ShouldImport(false)
                .ShouldExport(false)
                .HasHeader("q {unit}")
                .HasUnitConfiguration(unitConfig => unitConfig.HasUnitHeader("[kN/m2]", "[k/ft2]"));

            Property(x => x.Q.ValueThird)
                .ShouldImport(false)
                .ShouldExport(false)
                .HasHeader("q {unit}")
                .HasUnitConfiguration(unitConfig => unitConfig.HasUnitHeader("[kN/m2]", "[k/ft2]"));

            Property(x => x.Q.IndexFirst)
                .ShouldImport(false)
                .ShouldExport(false)
                .HasHeader("q {unit}")
                .HasUnitConfiguration(unitConfig => unitConfig.HasUnitHeader("[kN/m2]", "[k/ft2]"));

            Property(x => x.Q.IndexSecond)
                .ShouldImport(false)
                .ShouldExport(false)
                .HasHeader("q {unit}")
                .HasUnitConfiguration(unitConfig => unitConfig.HasUnitHeader("[kN/m2]", "[k/ft2]"));

            Property(x => x.Q.IndexThird)
                .ShouldImport(false)
                .ShouldExport(false)
                .HasHeader("q {unit}")
                .HasUnitConfiguration(unitConfig => unitConfig.HasUnitHeader("[kN/m2]", "[k/ft2]"));
        }
    }
}
