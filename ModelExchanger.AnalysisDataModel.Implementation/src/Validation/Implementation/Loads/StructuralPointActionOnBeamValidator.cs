/*
 * Adds beam-specific rules to the shared point-action rules, applied only when a structural
 * reference exists. The coordinate definition picks the required fields: relative positions and
 * spacings must lie in 0 to 1, absolute ones only need to be present, and a spacing is required
 * only when the load repeats more than once.
 */
using GarveNor.FluentValidation;
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Shared;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{
	public sealed class StructuralPointActionOnBeamValidator : StructuralPointActionValidator<PointStructuralReferenceOnBeam>
	{
		public StructuralPointActionOnBeamValidator(IReferenceValidator<StructuralPointAction<PointStructuralReferenceOnBeam>> referenceValidator) : base(referenceValidator)
		{
			// Keeps the nested rules from dereferencing a null reference; the base class reports
			// that case with its own rule.
			When(instance => instance.StructuralReference != null, () =>
			{
				RuleFor(instance => instance.StructuralReference.CoordinateDefinition).IsInEnum();
				RuleFor(instance => instance.StructuralReference.Extent).IsInEnum();
				RuleFor(instance => instance.StructuralReference.Origin).IsInEnum();
				RuleFor(instance => instance.StructuralReference.ReferenceMember).NotNull();
				// Repeat 1 means a single load, so 0 fails.
				RuleFor(instance => instance.StructuralReference.Repeat).GreaterThanOrEqualTo(1);
				When(instance => instance.StructuralReference.CoordinateDefinition == CoordinateDefinition.Relative, () =>
				{
					RuleFor(instance => instance.StructuralReference.RelativePositionX).NotNull().WithRequiredWhenMessage("'CoordinateDefinition' is 'Relative'");
					// With the next rule this bounds the value to 0 to 1 inclusive: 0.5 passes and
					// 1.2 fails here, while null passes both and is left to the NotNull rule.
					RuleFor(instance => instance.StructuralReference.RelativePositionX).LessThanOrEqualTo(1.0).WithShouldBeInRangeMessage(0.0, 1.0);
					RuleFor(instance => instance.StructuralReference.RelativePositionX).GreaterThanOrEqualTo(0.0).WithShouldBeInRangeMessage(0.0, 1.0);

					// Both Relative and Repeat above 1 must hold: Repeat 3 demands RelativeDeltaX,
					// and Repeat 1 skips it.
					When(instance => instance.StructuralReference.Repeat > 1, () =>
					{
						RuleFor(instance => instance.StructuralReference.RelativeDeltaX).NotNull().WithRequiredWhenMessage("'CoordinateDefinition' is 'Relative' and 'Repeat' is greater than 1");
						RuleFor(instance => instance.StructuralReference.RelativeDeltaX).LessThanOrEqualTo(1.0).WithShouldBeInRangeMessage(0.0, 1.0);

						RuleFor(instance => instance.StructuralReference.RelativeDeltaX).GreaterThanOrEqualTo(0.0).WithShouldBeInRangeMessage(0, 1.0);
					});
				});

				When(instance => instance.StructuralReference.CoordinateDefinition == CoordinateDefinition.Absolute, () =>
				{
					RuleFor(instance => instance.StructuralReference.AbsolutePositionX).NotNull().WithRequiredWhenMessage("'CoordinateDefinition' is 'Absolute'");

					// AllValidators puts the Repeat condition on NotNull as well, so for Repeat 1
					// a missing AbsoluteDeltaX is accepted.
					RuleFor(instance => instance.StructuralReference.AbsoluteDeltaX).NotNull().When(instance => instance.StructuralReference.Repeat > 1, ApplyConditionTo.AllValidators)
						.WithRequiredWhenMessage("'CoordinateDefinition' is 'Absolute' and 'Repeat' is greater than 1");
				});
			});
		}
	}
}
