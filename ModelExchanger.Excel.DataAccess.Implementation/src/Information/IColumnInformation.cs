/*
 * Describes one worksheet column or row of a property: its index, order, header and read/write
 * availability.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Information
{
    public interface IColumnInformation
    {
        int RowOrColumnIndex { get; set; }

        int Order { get; set; }

        string Header { get; }

        bool CanBeRead { get; set; }

        bool CanBeWritten { get; set; }
    }
}
