/*
 * Holds how one spreadsheet column maps to a property: its header text, its row or column
 * position, an ordering value and whether the column is read, written or both.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Information
{
    public sealed class ColumnInformation : IColumnInformation
    {
        /// <summary>
        /// When omitted, order defaults to 1 and both the read and write flags default to true. The
        /// header is set only here, because it has no setter.
        /// </summary>
        public ColumnInformation(string header, int rowOrColumnIndex, int order = 1, bool canBeRead = true, bool canBeWritten = true)
        {
            this.Header = header;
            this.RowOrColumnIndex = rowOrColumnIndex;
            this.Order = order;
            this.CanBeRead = canBeRead;
            this.CanBeWritten = canBeWritten;
        }

        public int RowOrColumnIndex { get; set; }

        public int Order { get; set; }

        public string Header { get; }

        public bool CanBeRead { get; set; }

        public bool CanBeWritten { get; set; }
    }
}
