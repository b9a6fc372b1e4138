/*
 * Rejects one specific value of a field depending on another field: the field's value and the
 * condition field are read as strings, converted by the mapper and compared with the configured
 * source and condition values. A null condition field, a blank value or a string that fails to
 * convert all pass, so the rule fails only on a definite match. On failure it writes the condition
 * name, the condition value and an optional "not " into the message.
 */
using System;
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using FluentValidation;
using FluentValidation.Validators;

namespace GarveNor.FluentValidation.Validators
{
    /// <summary>
    /// Rejects the source value when the condition field converts and equals the condition value,
    /// or differs from it when negateCondition is set; other values pass.
    /// </summary>
    public class EnumValueAllowedNotWhenValidator<TModel, TEnum, TConditionEnum> : PropertyValidator<TModel, object>
        where TEnum : struct, Enum
        where TConditionEnum : struct, Enum
    {
        private readonly IEnumMapper mapper;
        private readonly TEnum sourceValue;

        private readonly Func<TModel, string> conditionFieldFunc;
        private readonly string conditionFieldName;
        private readonly TConditionEnum conditionFieldValue;
        /// <summary>
        /// With false the rule fails when the condition field equals conditionFieldValue; with true
        /// it fails when the condition field differs from it.
        /// </summary>
        private readonly bool negateCondition;

        public EnumValueAllowedNotWhenValidator(IEnumMapper mapper,
                                                TEnum sourceValue,
                                                Func<TModel, string> conditionFieldFunc, string conditionFieldName, TConditionEnum conditionFieldValue,
                                                bool negateCondition = false)
        {
            Guard.IsNotNull(mapper, nameof(mapper));
            Guard.IsDefined(sourceValue, nameof(sourceValue));
            Guard.IsNotNull(conditionFieldFunc, nameof(conditionFieldFunc));
            Guard.IsNotNullOrWhiteSpace(conditionFieldName, nameof(conditionFieldName));
            Guard.IsDefined(conditionFieldValue, nameof(conditionFieldValue));

            this.mapper = mapper;
            this.sourceValue = sourceValue;

            this.conditionFieldFunc = conditionFieldFunc;
            this.conditionFieldName = conditionFieldName;
            this.conditionFieldValue = conditionFieldValue;
            this.negateCondition = negateCondition;
        }

        public override string Name => nameof(EnumValueAllowedNotWhenValidator<TModel, TEnum, TConditionEnum>);

        protected override string GetDefaultMessageTemplate(string errorCode) => "The field '{PropertyName}' cannot have value '{PropertyValue}' when the field '{ConditionFieldName}' is {NotString}set to '{ConditionValue}'.";

        public override bool IsValid(ValidationContext<TModel> context, object value)
        {
            // The getter returns the raw string, which is converted only after the null and blank
            // checks below.
            var conditionField = conditionFieldFunc(context.InstanceToValidate);
            // Blank values and a missing condition field pass; values the mapper cannot convert are
            // left to EnumIsDefinedValidator.
            if (conditionField != null && !string.IsNullOrWhiteSpace(value?.ToString()))
            {
                var enumValue = mapper.StringToEnum(typeof(TEnum), value.ToString());
                var conditionEnumValue = mapper.StringToEnum(typeof(TConditionEnum), conditionField);

                // The last test compares a bool with the match result. With negateCondition false,
                // a match gives false != true, which is true, so the value fails. With
                // negateCondition true, a mismatch gives true != false, which is true, so it
                // fails. A null enumValue or conditionEnumValue stops the test before either cast.
                if (enumValue != null && conditionEnumValue != null && Equals((TEnum)enumValue, sourceValue)
                    && negateCondition != Equals((TConditionEnum)conditionEnumValue, conditionFieldValue))
                {
                    context.MessageFormatter.AppendArgument("ConditionFieldName", conditionFieldName);
                    // The enum value itself is passed, so the message shows its C# name rather
                    // than the mapper's string form.
                    context.MessageFormatter.AppendArgument("ConditionValue", conditionFieldValue);
                    // Inserts "not " into the message when the rule is negated.
                    context.MessageFormatter.AppendArgument("NotString", negateCondition ? "not " : string.Empty);

                    return false;
                }
            }

            return true;
        }
    }
}
