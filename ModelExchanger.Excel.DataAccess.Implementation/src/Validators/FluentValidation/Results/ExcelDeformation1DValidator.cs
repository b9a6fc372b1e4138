/*
 * Checks a one-dimensional deformation result row with FluentValidation rules, using the base
 * validator built without a mapper or services.
 */
using FluentValidation;
using ModelExchanger.Excel.DataAccess.Models.Results;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.Results
{
  public sealed class ExcelDeformation1DValidator : ExcelBaseValidator<ExcelDeformation1D>
  { 
    /// <summary>
    /// Constructor
    /// </summary>
    public ExcelDeformation1DValidator()
    {
      RuleFor(m => m.Name).NotEmpty();
      RuleFor(m => m.MemberName).NotEmpty();
      RuleFor(m => m.Case).NotEmpty();
      // NotNull rather than NotEmpty: an empty or default Position passes, and only null fails.
      RuleFor(m => m.Position).NotNull();
    }
  }

}
