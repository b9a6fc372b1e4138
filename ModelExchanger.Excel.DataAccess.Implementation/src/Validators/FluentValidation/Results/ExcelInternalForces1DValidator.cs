/*
 * Checks a one-dimensional internal-forces result row with the same four rules as the deformation
 * validator: three required fields plus a Position that only has to be non-null.
 */
using FluentValidation;
using ModelExchanger.Excel.DataAccess.Models.Results;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.Results
{
  public sealed class ExcelInternalForces1DValidator : ExcelBaseValidator<ExcelInternalForces1D>
  { 
    /// <summary>
    /// Constructor
    /// </summary>
    public ExcelInternalForces1DValidator()
    {
      RuleFor(m => m.Name).NotEmpty();
      RuleFor(m => m.MemberName).NotEmpty();
      RuleFor(m => m.Case).NotEmpty();
      RuleFor(m => m.Position).NotNull();
    }
  }

}
