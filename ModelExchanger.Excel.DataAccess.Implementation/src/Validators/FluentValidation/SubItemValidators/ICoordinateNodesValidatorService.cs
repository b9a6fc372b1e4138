/*
 * Checks the node coordinates of an Excel object and reports the outcome as a coordinate node
 * validation result.
 */
using ModelExchanger.Excel.DataAccess.Models.Interfaces;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators
{
    public interface ICoordinateNodesValidatorService
    {
        CoordinateNodesValidationResult Validate(IExcelHasNodeCoordinates excelHasNodeCoordinates);
    }
}
