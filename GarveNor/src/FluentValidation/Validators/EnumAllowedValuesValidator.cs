/*
 * Limits a string property that names an enum value to a fixed subset of that enum. The mapper
 * turns the text into an enum value. Text it cannot map, blank text and non-string values all pass
 * here.
 */
using System;
using System.Linq;
using GarveNor.CodeContracts;
using FluentValidation;
using GarveNor.Mappers;

namespace GarveNor.FluentValidation.Validators
{
    public class EnumAllowedValuesValidator<TEnum> : AnyModelPropertyValidator where TEnum : Enum
    {
        private readonly TEnum[] allowedValues;
        private string allowedValuesString;
        private readonly IEnumMapper enumMapper;

        public EnumAllowedValuesValidator(IEnumMapper enumMapper, TEnum[] allowedValues)
        {
            this.enumMapper = Guard.IsNotNull(enumMapper, nameof(enumMapper));
            Guard.HasAtLeastNElements(allowedValues, 2, nameof(allowedValues));

            this.allowedValues = allowedValues;
            // The allowed names are built once through the mapper, for example 'Red, Green' for
            // two values, and reused in every failure message.
            this.allowedValuesString = string.Join(", ", allowedValues.Select(x => enumMapper.EnumToString(typeof(TEnum), x)).ToArray());
        }

        public override string Name => nameof(EnumAllowedValuesValidator<TEnum>);

        protected override string GetDefaultMessageTemplate(string errorCode) => "The field '{PropertyName}' has as value '{PropertyValue}' which is not allowed. Allowed values are: '{AllowedValues}'";

        public override bool IsValid<T>(ValidationContext<T> context, object value)
        {
            // The as cast gives null for any non-string value, which then passes the blank check
            // below.
            var stringValue = value as string;

            if (!string.IsNullOrWhiteSpace(stringValue))
            {
                var valueAsEnum = enumMapper.StringToEnum(typeof(TEnum), stringValue);

                if (valueAsEnum != null)
                {
                    var enumValue = (TEnum) valueAsEnum;

                    if (!allowedValues.Contains(enumValue))
                    {
                        context.MessageFormatter.AppendArgument("AllowedValues", allowedValuesString);
                        // PropertyValue is set to the raw text that was sent, and AllowedValues to
                        // the prepared list, so the template can show both.
                        context.MessageFormatter.AppendArgument("PropertyValue", stringValue);

                        return false;
                    }
                }
            }

            return true;
        }
    }
}
