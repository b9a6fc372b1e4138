/*
 * Validates a surface load read from Excel. It registers default-setting validators for Direction,
 * Type, CoordinateSystem and Location, with the defaults Z, Standard, Global and Length. It also
 * requires a value, a 2D member reference and a load case. Location also gets a cross-field check
 * against CoordinateSystem.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.Loads
{
   using GarveNor.Mappers;
   using GarveNor.FluentValidation;
   using global::FluentValidation;
   using ModelExchanger.AnalysisDataModel.Enums;
   using ModelExchanger.Excel.DataAccess.Models.Loads;

   public sealed class ExcelStructuralSurfaceActionValidator : ExcelBaseValidator<ExcelStructuralSurfaceAction>
   {
      public ExcelStructuralSurfaceActionValidator(IEnumMapper enumMapper)
         : base(enumMapper)
      {
         this.RuleFor(x => x.Direction).SetValidator(this.CreateEnumIsDefinedWithDefaultValidator<ActionDirection>(x => x.Direction = ActionDirection.Z.ToString()));
         this.RuleFor(x => x.Type).SetValidator(this.CreateDefaultValidator(x => x.Type = ActionLoadType.Standard.ToString()));
         this.RuleFor(x => x.Value).NotNull();
         this.RuleFor(x => x.Member2DReference).NotEmpty();
         this.RuleFor(x => x.LoadCase).NotEmpty();
         this.RuleFor(x => x.CoordinateSystem).SetValidator(
            this.CreateEnumIsDefinedWithDefaultValidator<CoordinateSystem>(x => x.CoordinateSystem = CoordinateSystem.Global.ToString()));
         // Two validators run on Location: the enum check with Length as its default, then a check
         // that reports the given reason when the predicate returns true.
         this.RuleFor(x => x.Location)
            .SetValidator(this.CreateEnumIsDefinedWithDefaultValidator<Location>(x => x.Location = Location.Length.ToString()))
            .SetValidator(this.CreateCannotHaveValueWhenValidator(
               (model, mapper) =>
               {
                  var location = mapper.StringToEnum(typeof(Location), model.Location);
                  var coordinateSystem = mapper.StringToEnum(typeof(CoordinateSystem), model.CoordinateSystem);
                  // A name that does not map gives null. The predicate then returns false and
                  // leaves that case to the enum checks.
                  if (location is null)
                  {
                     return false;
                  }

                  if (coordinateSystem is null)
                  {
                     return false;
                  }

                  // Example: Location "Projection" with CoordinateSystem "Global" passes, but with
                  // any other defined system the predicate is true.
                  return (Location)location == Location.Projection && (CoordinateSystem)coordinateSystem != CoordinateSystem.Global;
               },
               reason: "Because if 'Location' is 'Projection' then 'Coordinate system' must be 'Global'"));
      }
   }
}
