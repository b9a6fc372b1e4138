/*
 * Validates manufactured cross sections on top of the base cross-section checks. The form code and
 * description id must be defined enum values, and the profile must not be empty. Unlike the
 * general variant, the definition is optional here and is only checked as a composite profile when
 * it is present.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Libraries
{
    using GarveNor.CodeContracts;
    using GarveNor.FluentValidation.Validators;
    using FluentValidation;
    using ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Shared;
    using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
    using ModelExchanger.AnalysisDataModel.Libraries;

    public sealed class StructuralManufacturedCrossSectionValidator : StructuralCrossSectionValidator<StructuralManufacturedCrossSection>
    {
        private readonly IPolygonValidator polygonValidator;

        public StructuralManufacturedCrossSectionValidator(IReferenceValidator<StructuralManufacturedCrossSection> referenceValidator, IPolygonValidator polygonValidator) : base(referenceValidator)
        {
            // The polygon validator goes through the Guard before it is stored. The conditional
            // rule below calls it whenever a definition is present.
            this.polygonValidator = Guard.IsNotNull(polygonValidator, nameof(polygonValidator));
            RuleFor(instance => instance.FormCode).IsInEnum();
            RuleFor(instance => instance.DescriptionId).IsInEnum();
            RuleFor(instance => instance.Profile).NotEmpty();

            When(
                instance => instance.Definition != null,
                () =>
                {
                    RuleFor(instance => instance.Definition).IsValidCompositeProfileDefinition(this.polygonValidator);
                });
        }
    }
}
