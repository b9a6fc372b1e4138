/*
 * Validates curve loads on a surface edge. The structural reference must exist, and only then does
 * the constructor add a group of nested rules. These require the 2D member and choose between an
 * outer edge, checked by its index, and an internal edge. The internal edge is required when the
 * index is negative and must belong to the same 2D member.
 */
using FluentValidation;
using JetBrains.Annotations;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{
	public sealed class StructuralCurveActionOnEdgeValidator : StructuralCurveActionValidator<CurveStructuralReferenceOnEdge>
	{
		#region Constructors

		public StructuralCurveActionOnEdgeValidator([NotNull] IReferenceValidator<StructuralCurveAction<CurveStructuralReferenceOnEdge>> referenceValidator)
			: base(referenceValidator)
		{
			RuleFor(instance => instance.StructuralReference)
				.NotNull();

			// Rules added inside the callback inherit the non-null reference condition, so their
			// nested property accesses never run on a missing reference.
			When(instance => instance.StructuralReference != null, ValidateExistenceOfSurfaceMemberWhenEdgeIsNotInternal);
		}

		#endregion

		#region Others

		private void ValidateExistenceOfSurfaceMemberWhenEdgeIsNotInternal()
		{
			RuleFor(instance => instance.StructuralReference.Member2D)
				.NotNull();

			// The index is checked only when a 2D member exists and no internal edge is set. A
			// reference that carries an internal edge skips this check.
			RuleFor(instance => instance.StructuralReference.Edge)
				.IsValidEdgeIndex()
				.When(instance => instance.StructuralReference.Member2D != null && instance.StructuralReference.InternalEdge == null,
					ApplyConditionTo.AllValidators);

			// A negative edge index, such as -1, means the load relies on an internal edge, which
			// then must be set.
			RuleFor(instance => instance.StructuralReference.InternalEdge)
				.NotNull()
				.When(instance => instance.StructuralReference.Edge < 0, ApplyConditionTo.AllValidators);

			// A null internal edge is left to the previous rule, so this lambda never dereferences
			// null. It only checks that the internal edge points at the load's own 2D member.
			RuleFor(instance => instance.StructuralReference.InternalEdge)
				.Must((instance, internalEdge) => internalEdge.Member2D == instance.StructuralReference.Member2D)
				.When(instance => instance.StructuralReference.Edge < 0 && instance.StructuralReference.InternalEdge != null,
					ApplyConditionTo.AllValidators)
				.WithMessage("The internal edge should reference the same 2D member as the load");
		}

		#endregion
	}
}
