/*
 * Validates curve loads on the edge of an opening. After the shared base rules, it requires the
 * structural reference. Only when that reference exists does it add nested rules: the opening must
 * be set, and once an opening is present the edge index must pass the project's edge-index check.
 */
using FluentValidation;
using JetBrains.Annotations;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{	
	public sealed class StructuralCurveActionOnOpeningEdgeValidator : StructuralCurveActionValidator<CurveStructuralReferenceOnOpeningEdge>
	{
		#region Constructors

		public StructuralCurveActionOnOpeningEdgeValidator([NotNull] IReferenceValidator<StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>> referenceValidator)
			: base(referenceValidator)
		{
			RuleFor(instance => instance.StructuralReference)
				.NotNull();

			When(instance => instance.StructuralReference != null, ValidateExistenceOfSurfaceMemberWhenEdgeIsNotInternal);
		}

		#endregion

		#region Others

		/// <summary>
		/// Called only inside the constructor's When block, so every rule it adds runs only for
		/// loads whose reference is set.
		/// </summary>
		private void ValidateExistenceOfSurfaceMemberWhenEdgeIsNotInternal()
		{
			RuleFor(instance => instance.StructuralReference.Opening).NotNull();

			// With a null opening, only the NotNull failure above is reported and no index check
			// runs.
			RuleFor(instance => instance.StructuralReference.Edge)
				.IsValidEdgeIndex()
				.When(instance => instance.StructuralReference.Opening != null, ApplyConditionTo.AllValidators);

			RuleFor(instance => instance.StructuralReference.Edge)
				.NotNull()
				.When(instance => instance.StructuralReference.Edge < 0, ApplyConditionTo.AllValidators);
		}

		#endregion
	}
}
