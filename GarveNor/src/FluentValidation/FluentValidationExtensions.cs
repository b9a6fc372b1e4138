using GarveNor.CodeContracts;
using GarveNor.FluentValidation.Validators;
using FluentValidation;
using FluentValidation.Validators;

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

		/// <summary>
		/// Adds a validator that names no model type (see <see cref="AnyModelPropertyValidator"/>) to a rule of any model and
		/// property type; its name is the error code and its default message the message.
		/// </summary>
		public static IRuleBuilderOptions<T, TProperty> SetValidator<T, TProperty>(this IRuleBuilder<T, TProperty> rule, AnyModelPropertyValidator validator)
		{
			Guard.IsNotNull(validator, nameof(validator));
			return rule.Must((model, value, context) => validator.IsValid(context, value))
					   .WithErrorCode(validator.Name)
					   .WithMessage(((IPropertyValidator) validator).GetDefaultMessageTemplate(validator.Name));
		}

		/// <summary>
		/// Adds a validator written for any property value (object) to a rule whose property is a value type, such as a
		/// nullable quantity, which FluentValidation only takes with a validator of that exact type.
		/// </summary>
		public static IRuleBuilderOptions<T, TProperty> SetValidator<T, TProperty>(this IRuleBuilder<T, TProperty> rule, IPropertyValidator<T, object> validator)
		{
			Guard.IsNotNull(validator, nameof(validator));
			return rule.Must((model, value, context) => validator.IsValid(context, value))
					   .WithErrorCode(validator.Name)
					   .WithMessage(validator.GetDefaultMessageTemplate(validator.Name));
		}
	}
}
