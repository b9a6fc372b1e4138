/*
 * Validates combination cross sections on top of the inherited base checks. The form code and
 * description id must be defined enum values, and the profile must not be empty. The parameter
 * collection must exist and hold at least one entry.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Libraries
{
    using FluentValidation;
    using FluentValidation.Validators;
    using ModelExchanger.AnalysisDataModel.Libraries;
    using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
    using UnitsNet;

    public sealed class StructuralCombinationCrossSectionValidator : StructuralCrossSectionValidator<StructuralCombinationCrossSection>
    {
        public StructuralCombinationCrossSectionValidator(IReferenceValidator<StructuralCombinationCrossSection> referenceValidator) : base(referenceValidator)
        {
            RuleFor(instance => instance.FormCode).IsInEnum();
            RuleFor(instance => instance.DescriptionId).IsInEnum();
            RuleFor(instance => instance.Profile).NotEmpty();
            RuleFor(instance => instance.Parameters).NotNull();

            When(instance => instance.Parameters != null, () =>
            {
                // Wrapped in the When so Count is never read on a null collection. A null
                // collection fails only the NotNull rule above, not this one as well.
                RuleFor(instance => instance.Parameters).Must(parameters => parameters.Count > 0).WithMessage("At least 1 parameter needs to be provided");
            });
        }
    }
}
