/*
 * Adds rules to a FluentValidation validator so that an object's coordinate mode decides which
 * pair of points it must carry: relative mode needs both relative points between 0 and 1 and no
 * absolute points, while absolute mode needs both absolute points and no relative ones.
 */
using FluentValidation;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;

using UnitsNet;

using GarveNor.FluentValidation;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Shared
{
	public static class CoordinateDefinitionValidationRules
	{
		/// <summary>
		/// Call this once while building the validator, because each call registers the whole rule
		/// set again.
		/// </summary>
		public static void AddCoordinateDefinitionValidationRules<T>(this AbstractValidator<T> validator)
			where T : IHasCoordinateDefinition
		{
			validator.RuleFor(instance => instance.CoordinateDefinition).IsInEnum() ;
			validator.RuleFor(instance => instance.Origin).IsInEnum() ;

			// A mode that is neither Relative nor Absolute matches neither condition, so no point
			// rules apply to it.
			validator.When(instance => instance.CoordinateDefinition == CoordinateDefinition.Relative, () =>
			{
				// The bounds are inclusive: 0 and 1 pass, while 1.2 fails only the upper check.
				validator.RuleFor(instance => instance.StartPointRelative).NotNull().WithRequiredWhenMessage("'CoordinateDefinition' is 'Relative'")
					.GreaterThanOrEqualTo(0d).WithShouldBeInRangeMessage(0, 1)
					.LessThanOrEqualTo(1.0d).WithShouldBeInRangeMessage(0, 1);

				validator.RuleFor(instance => instance.EndPointRelative).NotNull().WithRequiredWhenMessage("'CoordinateDefinition' is 'Relative'")
					.GreaterThanOrEqualTo(0d).WithShouldBeInRangeMessage(0, 1)
					.LessThanOrEqualTo(1.0d).WithShouldBeInRangeMessage(0, 1);

				// An object that sets both pairs is rejected, because the pair the mode does not
				// use must be null.
				validator.RuleFor(instance => instance.StartPointAbsolute).Null();
				validator.RuleFor(instance => instance.EndPointAbsolute).Null();
			});

			validator.When(instance => instance.CoordinateDefinition == CoordinateDefinition.Absolute, () =>
			{
				validator.RuleFor(instance => instance.StartPointAbsolute).NotNull().WithRequiredWhenMessage("'CoordinateDefinition' is 'Absolute'");
				validator.RuleFor(instance => instance.EndPointAbsolute).NotNull().WithRequiredWhenMessage("'CoordinateDefinition' is 'Absolute'");
				validator.RuleFor(instance => instance.StartPointRelative).Null();
				validator.RuleFor(instance => instance.EndPointRelative).Null();
			});
		}
	}
}
