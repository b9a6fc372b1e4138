/*
 * Requires an opening to reference its 2D member and to have edges that pass the shared
 * IsValidEdges rule, in addition to the base analysis-object checks.
 */
using FluentValidation;
using JetBrains.Annotations;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.StructuralElements
{
	[UsedImplicitly]
	public sealed class StructuralSurfaceMemberOpeningValidator : AnalysisObjectValidator<StructuralSurfaceMemberOpening>
	{
		public StructuralSurfaceMemberOpeningValidator(IReferenceValidator<StructuralSurfaceMemberOpening> referenceValidator)
			: base(referenceValidator)
		{
			RuleFor(x => x.Member2D).NotNull();
			// Region boundaries use the same IsValidEdges rule, so openings and regions get
			// identical edge checks.
			RuleFor(instance => instance.Edges).IsValidEdges();
		}
	}
}
