/*
 * Validates compound cross sections on top of the base cross-section checks. The shape must be a
 * defined enum value and must also appear in the type's allowed library ids. A non-empty profile
 * and at least one parameter are required.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Libraries
{
    using System;
    using System.Linq;
    using FluentValidation;
    using FluentValidation.Validators;
    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.AnalysisDataModel.Libraries;
    using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
    using UnitsNet;

    public sealed class StructuralCompoundCrossSectionValidator : StructuralCrossSectionValidator<StructuralCompoundCrossSection>
    {
        public StructuralCompoundCrossSectionValidator(IReferenceValidator<StructuralCompoundCrossSection> referenceValidator) : base(referenceValidator)
        {
            // The message puts each allowed id on its own line, prefixed by "- ". For example, a
            // set holding X and Y gives the header line, then "- X", then "- Y".
            RuleFor(instance => instance.Shape)
                .IsInEnum()
                .Must(shape => StructuralCompoundCrossSection.AllowedProfileLibraryIds.Contains(shape))
                .WithMessage($"Shape must be one of the following values:{Environment.NewLine}{string.Join(Environment.NewLine, StructuralCompoundCrossSection.AllowedProfileLibraryIds.Select(x => $"- {x.ToString()}"))}");

            RuleFor(instance => instance.Profile).NotEmpty();
            RuleFor(instance => instance.Parameters).NotNull();

            When(instance => instance.Parameters != null, () =>
            {
                // The surrounding When keeps Count from running on a null collection, which
                // NotNull already reports.
                RuleFor(instance => instance.Parameters).Must(parameters => parameters.Count > 0).WithMessage("At least 1 parameter must be provided");
            });
        }
    }
}
