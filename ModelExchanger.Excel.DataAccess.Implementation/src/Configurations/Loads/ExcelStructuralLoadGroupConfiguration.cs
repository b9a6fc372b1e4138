using ModelExchanger.Excel.DataAccess.Models.Loads;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Loads
{
    /// <summary>
    /// Represents excel configuration of <see cref="ExcelStructuralLoadGroup"/> class.
    /// </summary>
    public sealed class ExcelStructuralLoadGroupConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralLoadGroup>
    {
        public ExcelStructuralLoadGroupConfiguration()
        {
            //2nd row containing:
            //Load group type – Permanent / Variable

            { //2nd row
                const int order = 2;
                // Orders begin at 2 here, as in the other load configurations.
                Property(x => x.LoadGroupType)
                    .HasOrder(order);
            }
            { //3rd row
                const int order = 3;
                Property(x => x.Relation)
                    .HasOrder(order);
            }
            { //4th row
                const int order = 4;
                // The Load property is written under the header "Load type" rather than under its
                // own name.
                Property(x => x.Load)
                    .HasOrder(order)
                    .HasHeader("Load type");
            }
        }

        /// <summary>
        /// Excel file must contains header properties with following orders:
        /// </summary>
        private enum Order
        {
            /// <summary>
            /// These values repeat the constructor's literals and are not referenced there.
            /// </summary>
            LoadGroupType = 2,
            Relation = 3,
            Load = 4
        }
    }
}
