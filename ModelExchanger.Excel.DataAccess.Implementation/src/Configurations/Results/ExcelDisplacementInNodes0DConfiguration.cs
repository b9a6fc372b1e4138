/*
 * Configures the "NodeDisplacement" results worksheet for ExcelDisplacementInNodes0D, placed at
 * the Icdm_NodeDisplacement slot of ExcelResultsWorksheetEnum. Ux, Uy, Uz and UTotal use a
 * three-decimal length format with the ConfigureLengthUnitWithMillimetersAndInches setup. Fix, Fiy
 * and Fiz use a two-decimal angle format with the
 * ConfigureAngleUnitWithMilliradiansAndMillidegrees setup. Case and Extreme get only an Order
 * position.
 */
using ModelExchanger.Excel.DataAccess.Models.Results;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Results
{
    public sealed class ExcelDisplacementInNodes0DConfiguration : ExcelObjectCommonConfiguration<ExcelDisplacementInNodes0D>
    {
        private enum Order
        {
            Case = 2,
            Ux = 3,
            Uy = 4,
            Uz = 5,
            Fix = 6,
            Fiy = 7,
            Fiz = 8,
            UTotal = 9,
            Extreme = 10,
        }

        /// <summary>
        /// Shared numeric formats. As .NET custom patterns, 0.000 writes 1.23456 as "1.235" and
        /// 0.00 writes it as "1.23".
        /// </summary>
        private const string lengthFormat = "0.000";
        private const string angleFormat = "0.00";
        public ExcelDisplacementInNodes0DConfiguration()
        {
            HasWorksheetName("NodeDisplacement");
            HasWorksheetOrder(ModelExchanger.Excel.DataAccess.Models.Infrastructure.ExcelResultsWorksheetEnum.Icdm_NodeDisplacement);

            Property(x => x.Case)
                    .HasOrder(Order.Case);

            // The {unit} token in each header is paired with a unit configuration. The method
            // group passed here is not defined in this class, so it comes from the base
            // configuration.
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

            // UTotal is configured before the rotations, but its Order value 9 places it after Fiz
            // (8).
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
    }
}
