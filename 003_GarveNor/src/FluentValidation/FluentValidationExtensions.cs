using GarveNor.CodeContracts;
using FluentValidation;

namespace GarveNor.FluentValidation
{
	public static class FluentValidationExtensions
	{
		/// <summary>
		/// The condition text is appended as given, so it should read as the end of the sentence.
		/// </summary>
		public static IRuleBuilderOptions<T, TProperty> WithRequiredWhenMessage<T, TProperty>(this IRuleBuilderOptions<T, TProperty> rule, string condition)
		{
			return Guard.IsNotNull(rule, nameof(rule))
						.WithMessage("'{PropertyName}' is required when " + condition);
		}

		public static IRuleBuilderOptions<T, TProperty> WithShouldBeInRangeMessage<T, TProperty>(this IRuleBuilderOptions<T, TProperty> rule, TProperty lower, TProperty upper)
		{
			// Bounds are formatted into the text now; the doubled braces leave one {PropertyName}
			// placeholder for FluentValidation.
			return Guard.IsNotNull(rule, nameof(rule))
						.WithMessage($"'{{PropertyName}}' should be between '{lower}' and '{upper}'");
		}

		public static IRuleBuilderOptions<T, TProperty> WithCannotHaveValueWhenMessage<T, TProperty>(this IRuleBuilderOptions<T, TProperty> rule, string condition)
		{
			Guard.IsNotNull(rule, nameof(rule));
			return rule.WithMessage("'{PropertyName}' can not have value '{PropertyValue}' when " + condition);
		}
	}
}
