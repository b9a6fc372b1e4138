using GarveNor.CodeContracts;
using GarveNor.Mappers;
using FluentValidation;
using FluentValidation.Validators;
using System;

namespace GarveNor.FluentValidation.Validators
{
	/// <summary>
	/// A validator that executes the <paramref name="action"/> if the <paramref name="condition"/> is true. This
	/// validator does not return any error.
	/// </summary>
	/// <typeparam name="TModel"></typeparam>
	public class WhenConditionPerformActionValidator<TModel> : PropertyValidator<TModel, object>
	{
		private readonly IEnumMapper _enumMapper;
		/// <summary>
		/// The one-argument condition is wrapped to ignore the mapper, so both constructors share
		/// this single field.
		/// </summary>
		private readonly Func<TModel, IEnumMapper, bool> _condition;
		private readonly Action<TModel> _action;

		/// <summary>
		/// Constructs the validator.
		/// </summary>
		/// <param name="enumMapper"></param>
		/// <param name="condition"></param>
		/// <param name="action"></param>
		public WhenConditionPerformActionValidator(IEnumMapper enumMapper, Func<TModel, bool> condition, Action<TModel> action) :
			this(enumMapper, (model, mapper) => condition(model), action)
		{
		}

		/// <summary>
		/// Constructs the validator.
		/// </summary>
		/// <param name="enumMapper"></param>
		/// <param name="condition"></param>
		/// <param name="action"></param>
		public WhenConditionPerformActionValidator(IEnumMapper enumMapper, Func<TModel, IEnumMapper, bool> condition, Action<TModel> action)
		{
			// Null arguments are rejected here, at construction, so IsValid can call the condition
			// and action without checks.
			Guard.IsNotNull(enumMapper, nameof(enumMapper));
			Guard.IsNotNull(condition, nameof(condition));
			Guard.IsNotNull(action, nameof(action));

			_enumMapper = enumMapper;
			_condition = condition;
			_action = action;
		}

		public override string Name => nameof(WhenConditionPerformActionValidator<TModel>);

		protected override string GetDefaultMessageTemplate(string errorCode) => "WhenConditionPerformActionValidator";

		public override bool IsValid(ValidationContext<TModel> context, object value)
		{
			// The instance is cast to TModel on each call, so the rule must be attached to a
			// validator whose model is TModel, or the cast throws.
			var isMet = _condition(context.InstanceToValidate, _enumMapper);
			if (isMet)
			{
				_action(context.InstanceToValidate);
			}

			// Always reporting success means this rule never adds a validation failure; its only
			// effect is the action run above.
			return true;
		}
	}
}
