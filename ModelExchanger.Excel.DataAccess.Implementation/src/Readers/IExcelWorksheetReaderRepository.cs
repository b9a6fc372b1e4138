/*
 * Returns the worksheet reader for a given worksheet type, so each kind of sheet gets its own
 * reader.
 */
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;

namespace ModelExchanger.Excel.DataAccess.Implementation.Readers
{
    public interface IExcelWorksheetReaderRepository
    {
        IExcelWorksheetReader Get(ExcelWorksheetType type);
    }
}
