/*
 * Validates a surface connection. It must reference a 2D member, any region it names must belong
 * to that same member, and it must have a subsoil whose Name and C1Z are not empty.
 */
using FluentValidation;
using JetBrains.Annotations;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.StructuralElements
{
	[UsedImplicitly]
	public sealed class StructuralSurfaceConnectionValidator : AnalysisObjectValidator<StructuralSurfaceConnection>
	{
		public StructuralSurfaceConnectionValidator(IReferenceValidator<StructuralSurfaceConnection> referenceValidator)
			: base(referenceValidator)
		{
			RuleFor(x => x.Member2D).NotNull();
			// The When clause skips a null region, so a connection without one passes. The ==
			// comparison uses the Member2D type's equality.
			RuleFor(x => x.Member2DRegion).Must((instance, region) => instance.Member2D == region.Member2D)
				.WithMessage("The region does not reference the same surface.")
				.When(instance => instance.Member2DRegion != null);
			RuleFor(instance => instance.Subsoil).NotNull();
			// Guarding the nested rules means a null Subsoil reports only the NotNull failure,
			// instead of reading Name and C1Z from null.
			When(instance => instance.Subsoil != null, () =>
			{
				RuleFor(instance => instance.Subsoil.Name).NotEmpty();
				RuleFor(instance => instance.Subsoil.C1Z).NotEmpty();
			});
		}
	}
}
