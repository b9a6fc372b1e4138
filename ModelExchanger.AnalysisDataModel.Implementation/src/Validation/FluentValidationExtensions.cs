/*
 * Extension methods that attach validators to FluentValidation rule builders. One restricts an
 * enum property to an allowed subset; the others plug in the custom unique-id, unique-name,
 * edge-index and edges validators. The id and name checks require analysis objects, while the edge
 * checks accept any object type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation
{
	public static class FluentValidationExtensions
	{
		public static IRuleBuilderOptions<TObject, TProperty> IsInEnum<TObject, TProperty>(this IRuleBuilder<TObject, TProperty> rule, IReadOnlyCollection<TProperty> allowedValues) where TProperty : Enum
		{
			// IsInEnum rejects values not defined in the enum; Must then checks membership in the
			// subset. WithMessage and WithErrorCode apply to the Must step. Example: allowed {A,
			// B} and value C gives "The value 'C' is not allowed for '…'. Allowed values are: A,
			// B".
			return rule.IsInEnum()
				.Must((instance, property, context) =>
				{
					// The argument is appended inside the predicate so the {AllowedValues}
					// placeholder is filled when the message is formatted.
					context.MessageFormatter.AppendArgument("AllowedValues", string.Join(", ", allowedValues));
					return allowedValues.Contains(property);
				})
				.WithMessage("The value '{PropertyValue}' is not allowed for '{PropertyName}'. Allowed values are: {AllowedValues}")
				.WithErrorCode("EnumValidator");
		}

		public static IRuleBuilderOptions<TObject, Guid> IsUniqueId<TObject>(this IRuleBuilder<TObject, Guid> builder)
			where TObject : IAnalysisObject
		{
			return builder.SetValidator(new UniqueIdValidator<TObject>());
		}

		public static IRuleBuilderOptions<TObject, string> IsUniqueName<TObject>(this IRuleBuilder<TObject, string> builder)
			where TObject : IAnalysisObject
		{
			return builder.SetValidator(new UniqueNameValidator<TObject>());
		}

		public static IRuleBuilderOptions<TObject, TValue> IsValidEdgeIndex<TObject, TValue>(this IRuleBuilder<TObject, TValue> builder)
		{
			return builder.SetValidator(new EdgeIndexValidator<TObject, TValue>());
		}

		public static IRuleBuilderOptions<TObject, TValue> IsValidEdges<TObject, TValue>(this IRuleBuilder<TObject, TValue> builder)
		{
			return builder.SetValidator(new EdgesValidator<TObject, TValue>());
		}
	}
}
