/*
 * Combines two Excel models into a single returned model.
 */
using ModelExchanger.Excel.DataAccess.Models;

namespace ModelExchanger.Excel.DataAccess.Implementation
{
    public interface IExcelModelService
    {
        ExcelModel Merge(ExcelModel model1, ExcelModel model2);
    }
}
