/*
 * Validates point actions attached to a structural point: on top of the shared point-action rules,
 * it requires the reference to name a node.
 */
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{
	public sealed class StructuralPointActionOnEdgeValidator : StructuralPointActionValidator<PointStructuralReferenceOnPoint>
	{
		public StructuralPointActionOnEdgeValidator(IReferenceValidator<StructuralPointAction<PointStructuralReferenceOnPoint>> referenceValidator) : base(referenceValidator)
		{
			// Skipped for a null reference, which the base class already rejects, so the node rule
			// never dereferences null.
			When(instance => instance.StructuralReference != null, () =>
			{
				RuleFor(instance => instance.StructuralReference.ReferenceNode).NotNull();
			});
		}
	}
}
