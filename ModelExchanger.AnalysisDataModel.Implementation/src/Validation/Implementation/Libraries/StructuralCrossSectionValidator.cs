/*
 * Abstract base for the cross-section validators. It passes the reference validator up to the
 * analysis object validator and requires every cross section to have a material and
 * cross-sectional properties.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Libraries
{
    using FluentValidation;
    using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
    using ModelExchanger.AnalysisDataModel.Libraries;
    using ModelExchanger.Shared.Models;

    public abstract class StructuralCrossSectionValidator<T> : AnalysisObjectValidator<T> where T : StructuralCrossSection
    {
        protected StructuralCrossSectionValidator(IReferenceValidator<T> referenceValidator) : base(referenceValidator)
        {
            RuleFor(instance => instance.Material).NotNull();
            RuleFor(instance => instance.CrossSectionalProperties).NotNull();
        }
    }
}
