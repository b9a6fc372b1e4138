/*
 * Validates a StructuralStorey. It keeps the base AnalysisObjectValidator checks, which use the
 * injected reference validator, and also rejects any storey whose height level equals that of
 * another storey in the same model. The storey must already be attached to a model before it is
 * validated.
 */
using System;
using System.Linq;
using FluentValidation;
using FluentValidation.Results;
using JetBrains.Annotations;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.StructuralElements
{
	[UsedImplicitly]
	public sealed class StructuralStoreyValidator : AnalysisObjectValidator<StructuralStorey>
	{
		public StructuralStoreyValidator(IReferenceValidator<StructuralStorey> referenceValidator)
			: base(referenceValidator)
		{
			RuleFor(x => x.HeightLevel).Custom((value, context) =>
				{
					var instance = context.InstanceToValidate;
					// Throwing here, rather than adding a failure, makes an unattached storey
					// abort the whole validation call instead of being reported.
					if (instance.Model is null)
					{
						throw new InvalidOperationException("Object being validated has no model assigned!");
					}

					// Filtering by Id stops the storey from matching itself. Two different storeys
					// both at 3 m each get one failure when validated.
					var heightLevels = instance.Model.OfType<StructuralStorey>()
						.Where(x => x.Id != instance.Id)
						.Select(x => x.HeightLevel)
						.ToList();

					// Contains relies on the equality of the HeightLevel type, so whether two
					// levels count as the same depends on that type.
					if (heightLevels.Contains(instance.HeightLevel))
					{
						context.AddFailure(new ValidationFailure(
								"HeightLevel",
								$"Another StructuralStorey with height level {instance.HeightLevel.Meters}m has already been added to the model."
							)
							{ErrorCode = "ERR_VALUE_NOT_ALLOWED", Severity = Severity.Error});
					}
				}
			);
		}
	}
}
