/*
 * Maps one-dimensional deformation results onto the "Deformations1D" worksheet. The constructor
 * registers each result property with a header, a format and unit handling. Length and angle
 * columns share the two format constants. Most unit setups reuse helpers from the base
 * configuration, while Position defines its own metric and imperial converters inline. The Order
 * enum supplies each property's order value, independent of the sequence of the Property calls.
 */
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;
using ModelExchanger.Excel.DataAccess.Models.Results;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Results
{
    public sealed class ExcelDeformation1DConfiguration : ExcelObjectCommonConfiguration<ExcelDeformation1D>
    {
        /// <summary>
        /// Three decimals, used by every length column: Position, Ux, Uy, Uz and UTotal.
        /// </summary>
        private const string lengthFormat = "0.000";

        /// <summary>
        /// Two decimals, used by the rotation columns Fix, Fiy and Fiz.
        /// </summary>
        private const string angleFormat = "0.00";

        public ExcelDeformation1DConfiguration()
        {
            // Worksheet setup
            HasWorksheetName("Deformations1D");
            HasWorksheetOrder(ExcelResultsWorksheetEnum.Deformations1D);

            // Property mappings
            Property(x => x.MemberName)
                .HasOrder(Order.MemberName)
                .HasHeader("MemberName");

            // Position uses meters and feet, not the millimeter/inch helper that the displacement
            // columns use; the header keeps a {unit} placeholder next to the "[m]" and "[ft]"
            // labels given below.
            Property(x => x.Position)
                .HasOrder(Order.Position)
                .HasHeader("Position dx {unit}")
                .HasFormat(lengthFormat)
                .HasUnitConfiguration(unitConfig =>
                {
                    // Each pair reads a nullable Length as a double in its unit and builds a
                    // Length back from a double, with null staying null in both directions. For
                    // example, 2.5 read under the imperial entry becomes Length.FromFeet(2.5).
                    unitConfig.HasMetricUnit(unit => unit?.Meters, value => value != null ? Length.FromMeters((double)value) : (Length?)null, "[m]");
                    unitConfig.HasImperialUnit(unit => unit?.Feet, value => value != null ? Length.FromFeet((double)value) : (Length?)null, "[ft]");
                });

            // Case and Extreme get only an order, with no header, format or unit setup.
            Property(x => x.Case)
                .HasOrder(Order.Case);

            Property(x => x.Ux)
                .HasOrder(Order.Ux)
                .HasHeader("Ux {unit}")
                .HasFormat(lengthFormat)
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches);

            Property(x => x.Uy)
                .HasOrder(Order.Uy)
                .HasHeader("Uy {unit}")
                .HasFormat(lengthFormat)
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches);

            Property(x => x.Uz)
                .HasOrder(Order.Uz)
                .HasHeader("Uz {unit}")
                .HasFormat(lengthFormat)
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches);

            // UTotal is registered right after Uz, but its order value 11 places it after the last
            // rotation, Fiz, which has 10.
            Property(x => x.UTotal)
                .HasOrder(Order.UTotal)
                .HasHeader("UTotal {unit}")
                .HasFormat(lengthFormat)
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches);

            Property(x => x.Fix)
                .HasOrder(Order.Fix)
                .HasHeader("Fix {unit}")
                .HasFormat(angleFormat)
                .HasUnitConfiguration(ConfigureAngleUnitWithMilliradiansAndMillidegrees);

            Property(x => x.Fiy)
                .HasOrder(Order.Fiy)
                .HasHeader("Fiy {unit}")
                .HasFormat(angleFormat)
                .HasUnitConfiguration(ConfigureAngleUnitWithMilliradiansAndMillidegrees);

            Property(x => x.Fiz)
                .HasOrder(Order.Fiz)
                .HasHeader("Fiz {unit}")
                .HasFormat(angleFormat)
                .HasUnitConfiguration(ConfigureAngleUnitWithMilliradiansAndMillidegrees);

            Property(x => x.Extreme)
                .HasOrder(Order.Extreme);
        }

        /// <summary>
        /// Values passed to HasOrder; they start at 2 and run to 12 without gaps.
        /// </summary>
        private enum Order
        {
            MemberName = 2,
            Position = 3,
            Case = 4,
            Ux = 5,
            Uy = 6,
            Uz = 7,
            Fix = 8,
            Fiy = 9,
            Fiz = 10,
            UTotal = 11,
            Extreme = 12,
        }
    }
}
