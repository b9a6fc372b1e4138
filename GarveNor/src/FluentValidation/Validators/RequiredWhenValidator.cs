/*
 * Makes a property required when another string property of the model maps to a given enum value,
 * or, with negation, to any other value. When the condition holds, a null or blank value fails.
 * Otherwise an optional reset action may act on a value that is present. A null condition property
 * skips both the check and the reset.
 */
using System;
using GarveNor.CodeContracts;
using FluentValidation;
using FluentValidation.Validators;
using GarveNor.Mappers;

namespace GarveNor.FluentValidation.Validators
{
    public class RequiredWhenValidator<TModel, TEnum> : PropertyValidator<TModel, object> where TEnum : struct, Enum
    {
        private readonly Func<TModel, string> conditionPropertyFunc;
        private readonly TEnum conditionValue;
        /// <summary>
        /// With negation set, the property is required whenever the condition property holds any
        /// readable enum value other than conditionValue.
        /// </summary>
        private readonly bool negateCondition;
        private readonly IEnumMapper mapper;
        private readonly string conditionPropertyName;
        private readonly Action<TModel> resetAction;

        public RequiredWhenValidator(IEnumMapper mapper, Func<TModel, string> conditionPropertyExpression, string conditionPropertyName, TEnum conditionValue, bool negateCondition = false, Action<TModel> resetAction = null)
        {
            Guard.IsNotNull(mapper, nameof(mapper));
            Guard.IsNotNull(conditionPropertyExpression, nameof(conditionPropertyExpression));
            Guard.IsDefined(conditionValue, nameof(conditionValue));
            Guard.IsNotNullOrWhiteSpace(conditionPropertyName, nameof(conditionPropertyName));

            this.conditionPropertyFunc = conditionPropertyExpression;
            this.conditionPropertyName = conditionPropertyName;
            this.conditionValue = conditionValue;
            this.negateCondition = negateCondition;
            this.resetAction = resetAction;
            this.mapper = mapper;
        }

        public override string Name => nameof(RequiredWhenValidator<TModel, TEnum>);

        protected override string GetDefaultMessageTemplate(string errorCode) => "The field '{PropertyName}' is required when field '{ConditionPropertyName}' has {NotWhenNegationConditionIsTrue}value '{ConditionPropertyValue}'.";

        public override bool IsValid(ValidationContext<TModel> context, object propertyValue)
        {
            var conditionProperty = conditionPropertyFunc(context.InstanceToValidate);
            if (conditionProperty != null)
            {
                var value = mapper.StringToEnum(typeof(TEnum), conditionProperty);
                // Worked case for conditionValue B: 'B' triggers the rule without negation, 'A'
                // triggers it with negation, and text the mapper cannot read gives null and
                // triggers neither.
                if (value != null && (negateCondition && !Equals((TEnum)value, conditionValue) || !negateCondition && Equals((TEnum)value, conditionValue)))
                {
                    if (string.IsNullOrWhiteSpace(propertyValue?.ToString()))
                    {
                        context.MessageFormatter.AppendArgument("ConditionPropertyName", conditionPropertyName);
                        context.MessageFormatter.AppendArgument("ConditionPropertyValue", conditionValue);
                        // Puts 'not ' into the template so the negated message reads 'has not
                        // value ...'.
                        context.MessageFormatter.AppendArgument("NotWhenNegationConditionIsTrue", negateCondition ? "not " : string.Empty);

                        return false;
                    }
                }
                else
                {
                    // This runs when the condition is false or the text maps to no enum value. The
                    // reset only runs for a non-null property, and an empty string counts as
                    // non-null.
                    if (resetAction != null && propertyValue != null)
                    {
                        resetAction(context.InstanceToValidate);
                    }
                }
            }

            return true;
        }
    }
}
