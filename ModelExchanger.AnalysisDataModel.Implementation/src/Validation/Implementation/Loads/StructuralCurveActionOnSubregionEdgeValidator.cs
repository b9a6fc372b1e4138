/*
 * Checks a curve action placed on a subregion edge: it adds reference rules on top of the
 * inherited curve-action rules. The reference must be present, and it must name a subregion. The
 * edge index is checked only once both of these are set.
 */
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Shared;
using ModelExchanger.AnalysisDataModel.Implementation.Validation;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{
    public sealed class StructuralCurveActionOnSubregionEdgeValidator : StructuralCurveActionValidator<CurveStructuralReferenceOnSubregionEdge>
    {
        public StructuralCurveActionOnSubregionEdgeValidator(IReferenceValidator<StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge>> referenceValidator)
          : base(referenceValidator)
        {
            RuleFor(instance => instance.StructuralReference).NotNull();
            // The nested rules read members of StructuralReference, so this guard stops them from
            // running when it is null. That case is reported only by the NotNull rule above.
            When(instance => instance.StructuralReference != null, () =>
            {
                RuleFor(instance => instance.StructuralReference.Subregion).NotNull();
                // Skipped when Subregion is null, so a missing subregion yields only the Subregion
                // NotNull failure and no edge failure.
                RuleFor(instance => instance.StructuralReference.Edge).IsValidEdgeIndex().When(instance => instance.StructuralReference.Subregion != null);
                RuleFor(instance => instance.StructuralReference.Edge).NotNull().When(instance => instance.StructuralReference.Edge < 0);
            });
        }
    }
}
