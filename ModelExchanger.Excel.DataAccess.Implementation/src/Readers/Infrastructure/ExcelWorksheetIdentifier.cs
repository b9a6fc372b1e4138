/*
 * Identifies one worksheet by its name for validation messages. The raw name is the grouping, a
 * quoted "Sheet:" label is the display name, and no identifier is set.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Readers.Infrastructure
{
    using GarveNor.FluentValidation;

    public sealed class ExcelWorksheetIdentifier : IObjectIdentifier
    {
        public ExcelWorksheetIdentifier(string name)
        {
            this.ObjectGrouping = name;
            this.ObjectName = $"Sheet: '{name}'";
            this.ObjectIdentifier = null;
        }

        public string ObjectGrouping { get; set; }

        public string ObjectName { get; set; }

        public string ObjectIdentifier { get; set; }
    }
}
