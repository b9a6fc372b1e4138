/*
 * Validates a point action read from Excel whose scalar Value is a Force; the rules shared by
 * point loads come from ExcelStructuralPointLoadBaseValidator. This class adds a check on
 * Direction and two mutually exclusive rule groups, chosen by mapping the Direction text through
 * the injected IEnumMapper. A Vector direction needs a full X, Y, Z vector and no Value, and any
 * other direction needs a Value and no vector.
 */
using GarveNor.Mappers;
using GarveNor.FluentValidation;
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.Loads
{
    public sealed class ExcelStructuralPointActionValidator : ExcelStructuralPointLoadBaseValidator<ExcelStructuralPointAction, Force>
    {
        public ExcelStructuralPointActionValidator(IEnumMapper mapper) : base(mapper)
        {
            // The fallback is built from ActionDirection.Z.ToString(), so it always matches the
            // enum member's name.
            RuleFor(x => x.Direction)
                .SetValidator(CreateEnumIsDefinedWithDefaultValidator<ActionDirection>(x => { x.Direction = ActionDirection.Z.ToString(); }));

            // All three components are required on their own, so a vector with only X and Y still
            // fails on Z.
            When(instance => IsVectorDirection(instance, mapper), () =>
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

            // Negating the same check means an unmappable Direction lands here and needs a Value.
            When(instance => !IsVectorDirection(instance, mapper), () =>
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
        /// An unmapped string gives null and counts as not Vector; only the Vector member returns
        /// true.
        /// </summary>
        private bool IsVectorDirection(ExcelStructuralPointAction instance, IEnumMapper enumMapper)
        {
            var direction = (ActionDirection?) enumMapper.StringToEnum(typeof(ActionDirection), instance.Direction);
            if (direction == null)
                return false;

            return direction is ActionDirection.Vector;
        }
    }
}
