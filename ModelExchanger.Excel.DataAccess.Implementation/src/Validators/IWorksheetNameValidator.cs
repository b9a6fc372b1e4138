/*
 * Checks the workbook's worksheet names against the accepted object types and returns a list of
 * validation results.
 */
using GarveNor.FluentValidation;
using ModelExchanger.Tools.Excel;
using System;
using System.Collections.Generic;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators
{
    public interface IWorksheetNameValidator
    {
        IReadOnlyList<ValidationResult> Validate(IExcelWrapper excelWrapper, IReadOnlyCollection<Type> acceptedTypes);
    }
}
