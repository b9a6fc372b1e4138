/*
 * Makes a property required when two other string properties of the model both map to given enum
 * values. Each condition property is read through its getter, turned into its enum by the mapper
 * and compared with its expected value. Only when both match is a null or blank value an error,
 * and the message then names both condition fields and their values. In every other case the
 * property passes.
 */
using System;
using GarveNor.CodeContracts;
using FluentValidation;
using FluentValidation.Validators;
using GarveNor.Mappers;

namespace GarveNor.FluentValidation.Validators
{
    public class RequiredWhenDoubleValidator<TModel, TEnum, TEnum2> : PropertyValidator<TModel, object> where TEnum : struct, Enum where TEnum2 : struct, Enum
    {
        private readonly Func<TModel, string> conditionPropertyFunc;
        private readonly TEnum conditionValue;

        private readonly Func<TModel, string> conditionPropertyFunc2;
        /// <summary>
        /// The condition property names are only display text for the message; the getters are what
        /// read the model.
        /// </summary>
        private readonly string conditionPropertyName2;
        private readonly TEnum2 conditionValue2;
        private readonly IEnumMapper mapper;
        private readonly string conditionPropertyName;

        public RequiredWhenDoubleValidator(IEnumMapper mapper, Func<TModel, string> conditionPropertyFunc, string conditionPropertyName, TEnum conditionValue, Func<TModel, string> conditionPropertyFunc2, string conditionPropertyName2, TEnum2 conditionValue2)
        {
            Guard.IsNotNull(mapper, nameof(mapper));
            Guard.IsNotNull(conditionPropertyFunc, nameof(conditionPropertyFunc));
            Guard.IsNotNullOrWhiteSpace(conditionPropertyName, nameof(conditionPropertyName));
            Guard.IsDefined(conditionValue, nameof(conditionValue));
            Guard.IsNotNull(conditionPropertyFunc2, nameof(conditionPropertyFunc2));
            Guard.IsNotNullOrWhiteSpace(conditionPropertyName2, nameof(conditionPropertyName2));
            Guard.IsDefined(conditionValue2, nameof(conditionValue2));

            this.mapper = mapper;
            this.conditionPropertyFunc = conditionPropertyFunc;
            this.conditionPropertyName = conditionPropertyName;
            this.conditionValue = conditionValue;

            this.conditionPropertyFunc2 = conditionPropertyFunc2;
            this.conditionPropertyName2 = conditionPropertyName2;
            this.conditionValue2 = conditionValue2;
        }

        public override string Name => nameof(RequiredWhenDoubleValidator<TModel, TEnum, TEnum2>);

        protected override string GetDefaultMessageTemplate(string errorCode) => "The field '{PropertyName}' is required when the field '{ConditionPropertyName}' has value '{ConditionPropertyValue}' and the field '{ConditionPropertyName2}' has value '{ConditionPropertyValue2}'.";

        public override bool IsValid(ValidationContext<TModel> context, object value)
        {
            var conditionProperty = conditionPropertyFunc(context.InstanceToValidate);

            var conditionProperty2 = conditionPropertyFunc2(context.InstanceToValidate);
            // Only the first condition value is tested for null. A null first value skips the
            // rule, while the second value goes to the mapper unchecked.
            if (conditionProperty != null)
            {
                var enumValue = mapper.StringToEnum(typeof(TEnum), conditionProperty);
                var enumValue2 = mapper.StringToEnum(typeof(TEnum2), conditionProperty2);
                // Worked case with expected values A and X: model values 'A' and 'X' make the
                // property required, 'A' with 'Y' does not, and text the mapper cannot read gives
                // null and never matches.
                if (enumValue != null && enumValue2 != null && Equals((TEnum)enumValue, conditionValue) && Equals((TEnum2)enumValue2, conditionValue2))
                {
                    // The test runs on ToString, so null, empty and whitespace-only values all
                    // count as missing.
                    if (string.IsNullOrWhiteSpace(value?.ToString()))
                    {
                        context.MessageFormatter.AppendArgument("ConditionPropertyName", conditionPropertyName);
                        context.MessageFormatter.AppendArgument("ConditionPropertyValue", conditionValue);
                        context.MessageFormatter.AppendArgument("ConditionPropertyName2", conditionPropertyName2);
                        context.MessageFormatter.AppendArgument("ConditionPropertyValue2", conditionValue2);

                        return false;
                    }
                }
            }

            return true;
        }
    }
}
