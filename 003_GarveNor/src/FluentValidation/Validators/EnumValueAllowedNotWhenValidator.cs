using System;
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using FluentValidation.Resources;
using FluentValidation.Validators;

namespace GarveNor.FluentValidation.Validators
{
    /// <summary>
    /// Stores its guard values and message but adds no IsValid, so PropertyValidator's own check
    /// decides the result.
    /// </summary>
    public class EnumValueAllowedNotWhenValidator<TModel, TEnum, TConditionEnum> : PropertyValidator
        where TEnum : struct, Enum
        where TConditionEnum : struct, Enum
    {
        private readonly IEnumMapper mapper;
        private readonly TEnum sourceValue;

        private readonly Func<TModel, string> conditionFieldFunc;
        private readonly string conditionFieldName;
        private readonly TConditionEnum conditionFieldValue;
        private readonly bool negateCondition;

        public EnumValueAllowedNotWhenValidator(IEnumMapper mapper,
                                                TEnum sourceValue,
                                                Func<TModel, string> conditionFieldFunc, string conditionFieldName, TConditionEnum conditionFieldValue,
                                                bool negateCondition = false)
            : base("The field '{PropertyName}' cannot have value '{PropertyValue}' when the field '{ConditionFieldName}' is {NotString}set to '{ConditionValue}'.")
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

            Options.ErrorCodeSource = new StaticStringSource(nameof(EnumValueAllowedNotWhenValidator<TModel, TEnum, TConditionEnum>));
        }
    }
}
