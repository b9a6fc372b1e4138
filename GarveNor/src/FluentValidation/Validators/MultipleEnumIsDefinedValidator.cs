/*
 * Checks a string that holds several enum names joined by a separator, ';' unless another is
 * given. Each part goes through the base enum check.
 */
using System;
using System.Linq;
using GarveNor.CodeContracts;
using FluentValidation;
using GarveNor.Mappers;

namespace GarveNor.FluentValidation.Validators
{
    public class MultipleEnumIsDefinedValidator<TEnum> : EnumIsDefinedValidator<TEnum> where TEnum : struct, IConvertible
    {
        private readonly char seperator;

        public MultipleEnumIsDefinedValidator(IEnumMapper enumMapper, char seperator = ';')
            : base(enumMapper)
        {
            this.seperator = seperator;
        }

        public override string Name => nameof(MultipleEnumIsDefinedValidator<TEnum>);

        public override bool IsValid<T>(ValidationContext<T> context, object value)
        {
            if (value is string stringValues && !string.IsNullOrWhiteSpace(stringValues))
            {
                var stringValuesArray = stringValues.Split(seperator);

                // Each part is trimmed, so 'Red; Blue' checks 'Red' and 'Blue'. Any stops at the
                // first bad part, so the message names only that one.
                if (stringValuesArray.Any(value => !VerifyEnumIsValid(value.Trim(), context.MessageFormatter)))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
