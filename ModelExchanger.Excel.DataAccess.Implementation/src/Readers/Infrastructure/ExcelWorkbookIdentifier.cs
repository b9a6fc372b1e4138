/*
 * Supplies one fixed identifier for a whole Excel workbook, with its grouping, name and identifier
 * all set to the same constant text.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Readers.Infrastructure
{
    using GarveNor.FluentValidation;

    public sealed class ExcelWorkbookIdentifier : IObjectIdentifier
    {
        public ExcelWorkbookIdentifier()
        {
            // The chained assignment gives all three properties the same "Workbook" string.
            this.ObjectName = this.ObjectIdentifier = this.ObjectGrouping = "Workbook";
        }

        public string ObjectGrouping { get; set; }

        public string ObjectName { get; set; }

        public string ObjectIdentifier { get; set; }
    }
}
