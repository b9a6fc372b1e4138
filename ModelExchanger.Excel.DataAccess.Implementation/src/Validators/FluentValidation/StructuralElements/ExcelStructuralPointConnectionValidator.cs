/*
 * Requires all three coordinates X, Y and Z of a point connection; it uses the parameterless base
 * constructor because no enum text is checked.
 */
using FluentValidation;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.StructuralElements
{
    public sealed class ExcelStructuralPointConnectionValidator : ExcelBaseValidator<ExcelStructuralPointConnection>
    {
        public ExcelStructuralPointConnectionValidator() : base()
        {
            RuleFor(m => m.X).NotNull();
            RuleFor(m => m.Y).NotNull();
            RuleFor(m => m.Z).NotNull();
        }
    }
}
