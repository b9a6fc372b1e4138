/*
 * Returns the worksheet writer for a given worksheet type, mirroring the reader repository.
 */
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;

namespace ModelExchanger.Excel.DataAccess.Implementation.Writers
{
    public interface IExcelWorksheetWriterRepository
    {
        IExcelWorksheetWriter Get(ExcelWorksheetType type);
    }
}
