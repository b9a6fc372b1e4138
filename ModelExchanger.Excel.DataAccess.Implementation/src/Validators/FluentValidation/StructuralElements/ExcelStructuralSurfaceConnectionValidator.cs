/*
 * Checks a surface connection to subsoil: the 2D member and subsoil name must be non-empty,
 * SubsoilC1Z is given the default text "Linear" through a setter, and the remaining stiffness
 * values must be non-null.
 */
using GarveNor.Mappers;
using GarveNor.FluentValidation;
using FluentValidation;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.StructuralElements
{
    public sealed class ExcelStructuralSurfaceConnectionValidator : ExcelBaseValidator<ExcelStructuralSurfaceConnection>
    {
        public ExcelStructuralSurfaceConnectionValidator(IEnumMapper enumMapper) : base(enumMapper)
        {
            RuleFor(m => m.Member2D).NotEmpty();
            RuleFor(m => m.SubsoilName).NotEmpty();
            // SubsoilC1Z is the only subsoil field that gets a default instead of a NotNull check.
            RuleFor(m => m.SubsoilC1Z).SetValidator(CreateDefaultValidator(x => x.SubsoilC1Z = "Linear", false));
            RuleFor(m => m.SubsoilC2X).NotNull();
            RuleFor(m => m.SubsoilC2Y).NotNull();
            RuleFor(m => m.SubsoilStiffness).NotNull();
            RuleFor(m => m.SubsoilC1X).NotNull();
            RuleFor(m => m.SubsoilC1Y).NotNull();
        }
    }
}
