/*
 * Requires a thermal surface load to have a Value1, a referenced 2D member and a load case.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.Loads
{
   using global::FluentValidation;
   using ModelExchanger.Excel.DataAccess.Models.Loads;

   public sealed class ExcelStructuralSurfaceActionThermalValidator : ExcelBaseValidator<ExcelStructuralSurfaceActionThermal>
   {
      public ExcelStructuralSurfaceActionThermalValidator()
      {
         this.RuleFor(x => x.Value1).NotNull();
         this.RuleFor(x => x.Member2D).NotEmpty();
         this.RuleFor(x => x.LoadCase).NotEmpty();
      }
   }
}
