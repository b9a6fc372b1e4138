/*
 * Validates a parametric cross-section on top of the rules of StructuralCrossSectionValidator.
 * Shape must be a defined enum value found in AllowedProfileLibraryIds. Parameters must be present
 * and hold at least one entry.
 */
using System.Linq;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.Libraries;
using FluentValidation;
using System;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Libraries
{
    /// <summary>
    /// Validator for <see cref="StructuralParametricCrossSection"/>
    /// </summary>
    /// <seealso cref="AnalysisObjectValidator{T}" />
    public sealed class StructuralParametricCrossSectionValidator : StructuralCrossSectionValidator<StructuralParametricCrossSection>
    {
        #region Constructors

        public StructuralParametricCrossSectionValidator(IReferenceValidator<StructuralParametricCrossSection> referenceValidator) : base(referenceValidator)
        {
            // The error message lists every allowed shape on its own line prefixed with "- ", and
            // it is built once when the validator is constructed.
            RuleFor(instance => instance.Shape)
                .IsInEnum()
                .Must(shape => StructuralParametricCrossSection.AllowedProfileLibraryIds.Contains(shape))
                .WithMessage($"Shape must be one of the following values:{Environment.NewLine}" + string.Join(Environment.NewLine, StructuralParametricCrossSection.AllowedProfileLibraryIds.Select(x => "- " + x.ToString())));
            
            RuleFor(instance => instance.Parameters)
                .NotNull();

            // The When condition keeps this rule from reading Count on null, leaving a missing
            // list to be reported only by the NotNull rule above.
            RuleFor(instance => instance.Parameters)
                .Must(parameters => parameters.Count > 0)
                .WithMessage("At least 1 parameter must be provided")
                .When(instance => instance.Parameters != null);
        }
        #endregion
    }
}
