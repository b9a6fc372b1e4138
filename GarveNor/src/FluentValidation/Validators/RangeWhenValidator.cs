/*
 * Enforces numeric bounds on a field only when another field, converted by the mapper, equals the
 * configured enum value. The condition field is read first and converted only once the value is
 * known to be non-blank. The range check runs only on a match; a null, unconvertible or different
 * condition field lets any value pass. On failure the bounds, the condition field name and the
 * condition value go into the message arguments.
 */
using System;
using System.Globalization;
using GarveNor.CodeContracts;
using FluentValidation;
using FluentValidation.Validators;
using GarveNor.Mappers;

namespace GarveNor.FluentValidation.Validators
{
    /// <summary>
    /// Requires the value to lie within the bounds when the condition field converts and equals the
    /// enum value; blank values pass.
    /// </summary>
    public class RangeWhenValidator<TModel, TEnum> : PropertyValidator<TModel, object> where TEnum : struct, Enum
    {
        private readonly IEnumMapper mapper;
        /// <summary>
        /// Both bounds are inclusive: with minimum 0 and maximum 10, the values 0 and 10 pass and
        /// 10.5 fails.
        /// </summary>
        private readonly double minimum;
        private readonly double maximum;
        
        private readonly Func<TModel, string> conditionFieldFunc;
        private readonly string conditionFieldName;
        private readonly TEnum conditionValue;

        public RangeWhenValidator(IEnumMapper mapper, double minimum, double maximum, Func<TModel, string> conditionFieldFunc, string conditionFieldName, TEnum conditionValue)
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
        }

        public override string Name => nameof(RangeWhenValidator<TModel, TEnum>);

        protected override string GetDefaultMessageTemplate(string errorCode) => "The field '{PropertyName}' must be between {Minimum} and {Maximum} when field '{ConditionFieldName}' is '{ConditionValue}'.";

        public override bool IsValid(ValidationContext<TModel> context, object value)
        {
            var conditionField = conditionFieldFunc(context.InstanceToValidate);
            // A missing value is left to the default and required rules.
            if (conditionField != null && !string.IsNullOrWhiteSpace(value?.ToString()))
            {
                var enumValue = mapper.StringToEnum(typeof(TEnum), conditionField);

                // After a match, the value is formatted and parsed with the invariant culture, so
                // a double 2.5 becomes "2.5" and parses back. NumberStyles.Float allows no
                // thousands separator, so a string such as "1,5" does not parse and is rejected as
                // out of range.
                if (enumValue != null && Equals((TEnum)enumValue, conditionValue))
                {
                    // A value that does not read as a plain number, such as a length with its unit,
                    // is out of range too.
                    if (!double.TryParse(System.Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out var number)
                        || number < minimum || number > maximum)
                    {
                        context.MessageFormatter.AppendArgument("Minimum", minimum);
                        context.MessageFormatter.AppendArgument("Maximum", maximum);
                        context.MessageFormatter.AppendArgument("ConditionFieldName", conditionFieldName);
                        // The enum value itself is passed, so the message shows its C# name rather
                        // than the mapper's string form.
                        context.MessageFormatter.AppendArgument("ConditionValue", conditionValue);

                        return false;
                    }
                }
            }

            return true;
        }
    }
}
