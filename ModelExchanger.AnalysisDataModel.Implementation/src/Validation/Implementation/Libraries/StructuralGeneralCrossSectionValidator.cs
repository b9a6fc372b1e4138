/*
 * Validates general cross sections, which must have a definition. The definition is checked as a
 * composite profile using the injected polygon validator, on top of the base cross-section checks.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Libraries
{
    using GarveNor.FluentValidation.Validators;
    using FluentValidation;
    using ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Shared;
    using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
    using ModelExchanger.AnalysisDataModel.Libraries;

    public sealed class StructuralGeneralCrossSectionValidator : StructuralCrossSectionValidator<StructuralGeneralCrossSection>
    {
        private readonly IPolygonValidator polygonValidator;

        public StructuralGeneralCrossSectionValidator(IReferenceValidator<StructuralGeneralCrossSection> referenceValidator, IPolygonValidator polygonValidator) : base(referenceValidator)
        {
            this.polygonValidator = polygonValidator;

            // ApplyConditionTo.CurrentValidator limits the When to the composite-profile check. A
            // null definition still fails NotNull, but the profile check that would otherwise
            // receive null is skipped.
            RuleFor(instance => instance.Definition)
                .NotNull()
                .IsValidCompositeProfileDefinition(this.polygonValidator)
                .When(instance => instance.Definition != null, ApplyConditionTo.CurrentValidator);
        }
    }
}
