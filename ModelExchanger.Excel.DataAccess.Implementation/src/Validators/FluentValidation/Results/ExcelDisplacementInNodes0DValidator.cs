/*
 * Checks a nodal displacement result row: only Name and Case are required, and NotEmpty fails on
 * null, empty or default values.
 */
using FluentValidation;
using ModelExchanger.Excel.DataAccess.Models.Results;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.Results
{
  public sealed class ExcelDisplacementInNodes0DValidator : ExcelBaseValidator<ExcelDisplacementInNodes0D>
  { 
    /// <summary>
    /// Constructor
    /// </summary>
    public ExcelDisplacementInNodes0DValidator()
    {
      RuleFor(m => m.Name).NotEmpty();
      RuleFor(m => m.Case).NotEmpty();
    }
  }

}
