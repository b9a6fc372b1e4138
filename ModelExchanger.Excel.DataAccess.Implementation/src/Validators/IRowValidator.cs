/*
 * Validates one worksheet row object in the given unit system and returns a single validation
 * result.
 */
using GarveNor.FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators
{
    public interface IRowValidator
    {
        ValidationResult Validate(IExcelModuleObject excelRowObject, SystemOfUnits unitSystem);
    }
}
