/*
 * Validates curve loads placed on a rib reference. To the base curve-action rules it adds a
 * required structural reference and, when that reference exists, a required referenced member.
 */
using FluentValidation;
using JetBrains.Annotations;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{
	public sealed class StructuralCurveActionOnRibValidator : StructuralCurveActionValidator<CurveStructuralReferenceOnRib>
	{
		#region Constructors

		public StructuralCurveActionOnRibValidator([NotNull] IReferenceValidator<StructuralCurveAction<CurveStructuralReferenceOnRib>> referenceValidator)
			: base(referenceValidator)
		{
			RuleFor(instance => instance.StructuralReference)
				.NotNull();
			// Applying the null-reference condition to all validators means a load with no
			// reference reports only the failure above and skips this nested check.
			RuleFor(instance => instance.StructuralReference.ReferenceMember)
				.NotNull()
				.When(instance => instance.StructuralReference != null, ApplyConditionTo.AllValidators);
		}

		#endregion
	}
}
