using ModelExchanger.Excel.DataAccess.Models;

namespace ModelExchanger.Excel.DataAccess.Contracts
{
    /// <summary>
    /// Checks a whole model; returns the model without the objects that failed, with the reasons
    /// added to its validation errors.
    /// </summary>
    public interface IExcelModelValidator
    {
        ExcelModel Validate(ExcelModel model);
    }
}
