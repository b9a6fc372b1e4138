/*
 * Validates an Excel member thickness value and returns validation data describing the outcome.
 */
using ModelExchanger.Excel.DataAccess.Models.Subtypes;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators
{
    public interface IMemberThicknessValidatorService
    {
        ValidationData IsValid(ExcelMemberThickness value);
    }
}
