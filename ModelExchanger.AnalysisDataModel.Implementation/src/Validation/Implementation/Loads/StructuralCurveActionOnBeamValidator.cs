/*
 * Validates curve loads placed on a beam reference. On top of the shared base curve-action rules,
 * it requires the structural reference and, when that reference exists, its referenced member.
 */
using FluentValidation;
using JetBrains.Annotations;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{
	public sealed class StructuralCurveActionOnBeamValidator : StructuralCurveActionValidator<CurveStructuralReferenceOnBeam>
	{
		#region Constructors

		public StructuralCurveActionOnBeamValidator([NotNull] IReferenceValidator<StructuralCurveAction<CurveStructuralReferenceOnBeam>> referenceValidator)
			: base(referenceValidator)
		{
			RuleFor(instance => instance.StructuralReference)
				.NotNull();
			// The When guard with ApplyConditionTo.AllValidators skips this rule while the
			// reference is null. A load with no reference then reports only the failure above, and
			// this nested property is not read from a missing reference.
			RuleFor(instance => instance.StructuralReference.ReferenceMember)
				.NotNull()
				.When(instance => instance.StructuralReference != null, ApplyConditionTo.AllValidators);
		}

		#endregion
	}
}
