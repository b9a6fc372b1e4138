/*
 * Declares how load combinations map to Excel. A description, category and national standard sit
 * at order positions 2 to 4. Three sets of variable columns follow at positions 5 to 7, holding
 * load factors, load multipliers and load case names. All mapping happens in the constructor
 * through the inherited Property builder. The combination declares load cases as a dependency
 * because its load case names refer to that type.
 */
using ModelExchanger.Excel.DataAccess.Models.Attributes;
using ModelExchanger.Excel.DataAccess.Models.Loads;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Loads
{
    /// <summary>
    /// Represents excel configuration of structural load combination <see cref="ExcelStructuralLoadCombination"/> class.
    /// </summary>
    public sealed class ExcelStructuralLoadCombinationConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralLoadCombination>
    {
        public ExcelStructuralLoadCombinationConfiguration()
        {
            // Load cases are registered as a dependency because the LoadCases property at order 7
            // references that type.
            DependsOn(typeof(ExcelStructuralLoadCase));

            { //2nd row
                const int order = 2;
                Property(x => x.Description)
                    .HasOrder(order);
            }
            { //3rd row
                const int order = 3;
                Property(x => x.Category)
                    .HasOrder(order);
            }
            { //4th row
                const int order = 4;
                Property(x => x.NationalStandard)
                    .HasOrder(order);
            }

            {
                const int order = 5;
                // Factor columns use a header template with an {index} placeholder and the 0.00
                // format, so a factor of 1.346 is shown as 1.35. Like the multipliers, they are
                // flagged as variable but not master.
                Property(x => x.LoadFactors)
                    .HasOrder(order)
                    .HasHeader("Load Factor {index}")
                    .IsVariable(isVariableColumn: true, isMaster: false)
                    .HasFormat("0.00");
            };
            {
                const int order = 6;
                Property(x => x.LoadMultipliers)
                    .HasOrder(order)
                    .HasHeader("Load Multiplier {index}")
                    .IsVariable(isVariableColumn: true, isMaster: false)
                    .HasFormat("0.00");
            };
            {
                const int order = 7;
                // LoadCases is the only master among the three variable column sets. Its cells
                // refer to load cases in Multiple mode with ';', so one cell can name several
                // cases.
                Property(x => x.LoadCases)
                    .HasOrder(order)
                    .HasHeader("Load Case name {index}")
                    .IsVariable(isVariableColumn: true, isMaster: true)
                    .HasReferenceTo(
                        typeof(ExcelStructuralLoadCase),
                        ReferencesMode.Multiple,
                        ';');
            };
        }

        /// <summary>
        /// Excel file must contains header properties with following orders:
        /// </summary>
        private enum Order
        {
            Description = 2,
            Category = 3,
            NationalStandard = 4,
            LoadFactors = 5,
            LoadMultipliers = 6,
            LoadCases = 7
        }
    }
}
