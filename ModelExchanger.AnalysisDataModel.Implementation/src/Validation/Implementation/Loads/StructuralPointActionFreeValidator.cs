/*
 * Adds FluentValidation rules for a free point action, passing the reference validator to the base
 * class, and requires some fields only under certain enum values.
 */
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.Loads;
using static GarveNor.FluentValidation.FluentValidationExtensions;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{
    /// <summary>
    /// Simple free point action validator implementation.
    /// </summary>
    public sealed class StructuralPointActionFreeValidator : AnalysisObjectValidator<StructuralPointActionFree>
    {
        /// <inheritdoc />
        public StructuralPointActionFreeValidator(IReferenceValidator<StructuralPointActionFree> referenceValidator) : base(referenceValidator)
        {
            RuleFor(instance => instance.LoadCase).NotNull();
            // IsInEnum rejects numbers cast to the enum type that match no named member, so a
            // value such as (ActionDirection)99 fails here.
            RuleFor(instance => instance.CoordinateSystem).IsInEnum();
            RuleFor(instance => instance.Direction).IsInEnum();
            RuleFor(instance => instance.Type).NotNull();
            RuleFor(instance => instance.Validity).IsInEnum();
            // Both bounds are required only when Validity is FromTo, so with any other validity a
            // null ValidityFrom or ValidityTo passes.
            When(instance => instance.Validity == Validity.FromTo, () =>
            {
                RuleFor(instance => instance.ValidityFrom).NotNull().WithRequiredWhenMessage("'Validity' is 'FromTo'");
                RuleFor(instance => instance.ValidityTo).NotNull().WithRequiredWhenMessage("'Validity' is 'FromTo'");
            });
            // The three vector components are required only when Direction is Vector, so for other
            // directions they may be null.
            RuleFor(instance => instance.DirectionVectorX).NotNull().When(instance => instance.Direction == ActionDirection.Vector);
            RuleFor(instance => instance.DirectionVectorY).NotNull().When(instance => instance.Direction == ActionDirection.Vector);
            RuleFor(instance => instance.DirectionVectorZ).NotNull().When(instance => instance.Direction == ActionDirection.Vector);
        }
    }
}
