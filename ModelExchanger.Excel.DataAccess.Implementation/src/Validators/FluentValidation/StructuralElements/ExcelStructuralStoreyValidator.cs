/*
 * Requires a storey to have a height level; no enum mapper is needed, so the parameterless base
 * constructor is used.
 */
using FluentValidation;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.StructuralElements
{
    public sealed class ExcelStructuralStoreyValidator : ExcelBaseValidator<ExcelStructuralStorey>
    {
        public ExcelStructuralStoreyValidator() : base()
        {
            RuleFor(x => x.HeightLevel).NotNull();
        }
    }
}
