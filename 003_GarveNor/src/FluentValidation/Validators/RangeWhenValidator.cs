using System;
using GarveNor.CodeContracts;
using FluentValidation.Resources;
using FluentValidation.Validators;
using GarveNor.Mappers;

namespace GarveNor.FluentValidation.Validators
{
    /// <summary>
    /// Holds bounds and an enum condition but declares no IsValid, so this type does not apply the
    /// range itself.
    /// </summary>
    public class RangeWhenValidator<TModel, TEnum> : PropertyValidator where TEnum : struct, Enum
    {
        private readonly IEnumMapper mapper;
        private readonly double minimum;
        private readonly double maximum;
        
        private readonly Func<TModel, string> conditionFieldFunc;
        private readonly string conditionFieldName;
        private readonly TEnum conditionValue;

        public RangeWhenValidator(IEnumMapper mapper, double minimum, double maximum, Func<TModel, string> conditionFieldFunc, string conditionFieldName, TEnum conditionValue)
            : base("The field '{PropertyName}' must be between {Minimum} and {Maximum} when field '{ConditionFieldName}' is '{ConditionValue}'.")
        {
            Guard.IsNotNull(mapper, nameof(mapper));
            Guard.IsNotNull(conditionFieldFunc, nameof(conditionFieldFunc));
            Guard.IsNotNullOrWhiteSpace(conditionFieldName, nameof(conditionFieldName));
            Guard.IsDefined(conditionValue, nameof(conditionValue));

            this.mapper = mapper;
            this.minimum = minimum;
            this.maximum = maximum;
            
            this.conditionFieldFunc = conditionFieldFunc;
            this.conditionFieldName = conditionFieldName;
            this.conditionValue = conditionValue;

            Options.ErrorCodeSource = new StaticStringSource(nameof(RangeWhenValidator<TModel, TEnum>));
        }
    }
}
