/*
 * Validates an Excel structural material. Its type must be a non-empty name of a defined
 * MaterialType, and its quality is checked against that type through the required-when helper,
 * with MaterialType.Other passed in. A final whole-object rule then fills in defaults.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.Libraries
{
   using GarveNor.Mappers;
   using GarveNor.FluentValidation;
   using global::FluentValidation;
   using ModelExchanger.AnalysisDataModel.Enums;
   using ModelExchanger.Excel.DataAccess.Models.Libraries;

   public sealed class ExcelStructuralMaterialValidator : ExcelBaseValidator<ExcelStructuralMaterial>
   {
      private IExcelStructuralMaterialDefaultValidator defaultMaker;

      public ExcelStructuralMaterialValidator(IEnumMapper mapper, IExcelStructuralMaterialDefaultValidator defaultMaker)
         : base(mapper)
      {
         this.defaultMaker = defaultMaker;

         this.RuleFor(m => m.Type).NotEmpty()
            .SetValidator(this.CreateEnumIsDefinedValidator<MaterialType>());
         this.RuleFor(m => m.Quality)
            .SetValidator(this.CreateRequiredWhenValidator<MaterialType>(m => m.Type, nameof(ExcelStructuralMaterial.Type), MaterialType.Other));

         // FluentValidation runs rules in the order they are declared, so the checks above see the
         // values before SetDefaults changes them. This rule adds no failures.
         this.RuleFor(x => x).Custom((x, context) => this.defaultMaker.SetDefaults(x));
      }
   }
}
