/*
 * Checks a surface member region for a parent 2D member, edges accepted by IsValidEdges, a
 * material, a thickness that is not negative, and an alignment that is a declared enum value.
 */
using FluentValidation;
using JetBrains.Annotations;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.StructuralElements
{
	[UsedImplicitly]
	public sealed class StructuralSurfaceMemberRegionValidator : AnalysisObjectValidator<StructuralSurfaceMemberRegion>
	{
		public StructuralSurfaceMemberRegionValidator(IReferenceValidator<StructuralSurfaceMemberRegion> referenceValidator)
			: base(referenceValidator)
		{
			RuleFor(x => x.Member2D).NotNull();
			RuleFor(instance => instance.Edges).IsValidEdges();
			RuleFor(instance => instance.Material).NotNull();
			// The comparison is inclusive, so a thickness of 0 m passes and −0.001 m fails.
			RuleFor(instance => instance.Thickness).GreaterThanOrEqualTo(Length.Zero);
			// IsInEnum rejects integers cast to the enum type that match no declared member.
			RuleFor(instance => instance.Alignment).IsInEnum();
		}
	}
}
