using System.Collections.Generic;
using GarveNor.CodeContracts;
using GarveNor.FluentValidation;

namespace ModelExchanger.Excel.DataAccess.Contracts
{
    /// <summary>
    /// Outcome of an export: whether the workbook was written, and what validating the model found.
    /// </summary>
    public sealed class ExcelExportResult
    {
        public ExcelExportResult(bool isSuccess, IReadOnlyList<ValidationResult> validationResults)
        {
            IsSuccess = isSuccess;
            ValidationResults = Guard.IsNotNull(validationResults, nameof(validationResults));
        }

        public bool IsSuccess { get; }

        public IReadOnlyList<ValidationResult> ValidationResults { get; }
    }
}
