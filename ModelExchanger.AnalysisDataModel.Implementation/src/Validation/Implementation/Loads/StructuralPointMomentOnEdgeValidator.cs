/*
 * Adds a required reference node to the inherited point-moment rules for references of type
 * PointStructuralReferenceOnPoint.
 */
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{
	public sealed class StructuralPointMomentOnEdgeValidator : StructuralPointMomentValidator<PointStructuralReferenceOnPoint>
	{
		public StructuralPointMomentOnEdgeValidator(IReferenceValidator<StructuralPointMoment<PointStructuralReferenceOnPoint>> referenceValidator) : base(referenceValidator)
		{
			// Guarded so that a null reference, which the base NotNull rule already reports, is
			// not dereferenced when reading ReferenceNode.
			When(instance => instance.StructuralReference != null,
				() =>
				{
					RuleFor(instance => instance.StructuralReference.ReferenceNode).NotNull();
				});
		}

	}

}
