/*
 * Validates a free point action read from Excel, where each field is checked by a rule declared in
 * the constructor and run by FluentValidation. Several rules come from base-class factories, and
 * each is handed an action that writes a fallback value into the instance, such as "Standard",
 * "Z", "ZIsZero" or "Global". The Direction text, mapped through the injected IEnumMapper, decides
 * which of two mutually exclusive rule groups applies: one for a vector direction and one for a
 * scalar direction.
 */
using GarveNor.Mappers;
using GarveNor.FluentValidation;
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation;
using ModelExchanger.Excel.DataAccess.Models.Loads;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.Loads
{
    public sealed class ExcelStructuralPointActionFreeValidator : ExcelBaseValidator<ExcelStructuralPointActionFree>
    {
        public ExcelStructuralPointActionFreeValidator(IEnumMapper enumMapper) : base(enumMapper)
        {
            // The default factory gets no enum type, so Type is not checked against an enum here;
            // only its fallback "Standard" is supplied.
            RuleFor(x => x.Type)
                .SetValidator(CreateDefaultValidator(x => { x.Type = "Standard"; }));

            RuleFor(x => x.Direction)
                .SetValidator(CreateEnumIsDefinedWithDefaultValidator<ActionDirection>(x => { x.Direction = "Z"; }));

            RuleFor(x => x.Validity)
                .SetValidator(CreateEnumIsDefinedWithDefaultValidator<Validity>(x => { x.Validity = "ZIsZero"; }));
            // ValidityFrom and ValidityTo are tied to the Validity text, compared with
            // Validity.FromTo; the action given to each one clears that bound to null rather than
            // inventing a value.
            RuleFor(x => x.ValidityFrom)
                .SetValidator(CreateRequiredWhenValidator<Validity>(x => x.Validity, "Validity", Validity.FromTo,
                    false,
                    x => { x.ValidityFrom = null; }));
            RuleFor(x => x.ValidityTo)
                .SetValidator(CreateRequiredWhenValidator<Validity>(x => x.Validity, "Validity", Validity.FromTo, false,
                    x => { x.ValidityTo = null; }));
            // LoadCase must be non-empty, while X, Y and Z only need to be present, so a zero
            // coordinate passes.
            RuleFor(x => x.LoadCase).NotEmpty();
            RuleFor(x => x.X).NotNull();
            RuleFor(x => x.Y).NotNull();
            RuleFor(x => x.Z).NotNull();

            RuleFor(x => x.CoordinateSystem)
                .SetValidator(CreateEnumIsDefinedWithDefaultValidator<CoordinateSystem>(x => { x.CoordinateSystem = "Global"; }));

            // With a Vector direction, all three vector components are required and a scalar Value
            // is rejected, so a load carries exactly one form of magnitude.
            When(instance => IsVectorDirection(instance, enumMapper), () =>
            {
                RuleFor(instance => instance.DirectionVector.X).NotNull()
                    .WithMessage("Vector is not correct The X part was not found. Make sure to specify all 3 parts X, Y and Z")
                    ;
                RuleFor(instance => instance.DirectionVector.Y).NotNull()
                    .WithMessage("Vector is not correct The Y part was not found. Make sure to specify all 3 parts X, Y and Z")
                    ;
                RuleFor(instance => instance.DirectionVector.Z).NotNull()
                    .WithMessage("Vector is not correct The Z part was not found. Make sure to specify all 3 parts X, Y and Z")
                    ;
                RuleFor(instance => instance.Value).Null()
                    .WithMessage("Value should not be provided when Direction is 'Vector'");
            });

            // This condition is the exact negation of the one above, so every instance falls into
            // exactly one of the two groups.
            When(instance => !IsVectorDirection(instance, enumMapper), () =>
            {
                RuleFor(instance => instance.Value).NotNull();
                RuleFor(instance => instance.DirectionVector.X).Null()
                    .WithMessage("Vector (X;Y;Z) should not be provided when Distribution is not 'Vector'");
                RuleFor(instance => instance.DirectionVector.Y).Null()
                    .WithMessage("Vector (X;Y;Z) should not be provided when Distribution is not 'Vector'");
                RuleFor(instance => instance.DirectionVector.Z).Null()
                    .WithMessage("Vector (X;Y;Z) should not be provided when Distribution is not 'Vector'");
            });
        }

        /// <summary>
        /// StringToEnum's result is cast to a nullable ActionDirection, so text the mapper cannot
        /// map gives null and returns false. For example, "Vector" gives true, "Z" gives false, and
        /// unmapped text also gives false, which sends the instance to the scalar group where Value
        /// is required.
        /// </summary>
        private bool IsVectorDirection(ExcelStructuralPointActionFree instance, IEnumMapper enumMapper)
        {
            var direction = (ActionDirection?) enumMapper.StringToEnum(typeof(ActionDirection), instance.Direction);
            if (direction == null)
                return false;

            return direction is ActionDirection.Vector;
        }
    }
}
