/*
 * Runs the inherited default setter only when the condition field, converted by the mapper, equals
 * the configured enum value. A null or unconvertible condition field returns true before the base
 * is reached, so the setter does not run. The base always returns true, so this rule never reports
 * a failure.
 */
using System;
using GarveNor.CodeContracts;
using FluentValidation;
using FluentValidation.Resources;
using GarveNor.Mappers;

namespace GarveNor.FluentValidation.Validators
{
    /// <summary>
    /// Applies the default like DefaultValidator, but only when the condition field holds the condition value.
    /// </summary>
    public class DefaultWhenValidator<TModel, TEnum> : DefaultValidator<TModel> where TEnum : struct, Enum
    {
        private readonly IEnumMapper mapper;
        private readonly Func<TModel, string> conditionPropertyFunc;
        private readonly TEnum conditionValue;

        public DefaultWhenValidator(IEnumMapper mapper, Action<TModel> setterAction, Func<TModel, string> conditionPropertyFunc, TEnum conditionValue, bool applyAlways = false)
            : base(setterAction, applyAlways)
        {
            Guard.IsNotNull(mapper, nameof(mapper));
            Guard.IsNotNull(conditionPropertyFunc, nameof(conditionPropertyFunc));
            Guard.IsDefined(conditionValue, nameof(conditionValue));

            this.mapper = mapper;
            this.conditionPropertyFunc = conditionPropertyFunc;
            this.conditionValue = conditionValue;
        }

        public override bool IsValid(ValidationContext<TModel> context, object value)
        {
            var conditionProperty = conditionPropertyFunc(context.InstanceToValidate);
            var condition = conditionProperty == null ? null : mapper.StringToEnum(typeof(TEnum), conditionProperty);

            // Order matters: the cast runs only once condition is known to be non-null, and
            // base.IsValid, which runs the setter, runs only on a match.
            return condition == null || !Equals((TEnum)condition, conditionValue) || base.IsValid(context, value);
        }
    }
}
