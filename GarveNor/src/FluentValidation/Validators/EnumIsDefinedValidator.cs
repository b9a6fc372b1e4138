/*
 * Checks that a property's text, taken from ToString, names a value of TEnum as the enum mapper
 * reads it. Null and blank values pass. On failure, the expected type name and the text go into
 * the message. The check sits in a protected method that subclasses reuse.
 */
using GarveNor.CodeContracts;
using GarveNor.Extensions;
using FluentValidation.Internal;
using FluentValidation;
using Newtonsoft.Json.Linq;
using GarveNor.Mappers;

namespace GarveNor.FluentValidation.Validators
{
    public class EnumIsDefinedValidator<TEnum> : AnyModelPropertyValidator
    {
        private readonly IEnumMapper enumMapper;

        public EnumIsDefinedValidator(IEnumMapper enumMapper)
        {
            Guard.IsNotNull(enumMapper, nameof(enumMapper));
            this.enumMapper = enumMapper;
        }

        public override string Name => nameof(EnumIsDefinedValidator<TEnum>);

        protected override string GetDefaultMessageTemplate(string errorCode) => "The field '{PropertyName}' has invalid value '{PropertyValue}'. It must be of type '{ExpectedTypeName}'.";

        public override bool IsValid<T>(ValidationContext<T> context, object value)
        {
            var valueToCheck = value?.ToString();

            return string.IsNullOrWhiteSpace(valueToCheck) || VerifyEnumIsValid(value.ToString(), context.MessageFormatter);
        }

        protected bool VerifyEnumIsValid(string stringValue, MessageFormatter formatter)
        {
            // A null result from the mapper is the only failure signal, so the mapper alone
            // decides which strings count as valid.
            var valueAsEnum = enumMapper.StringToEnum(typeof(TEnum), stringValue);

            if (valueAsEnum == null)
            {
                formatter.AppendArgument("ExpectedTypeName", typeof(TEnum).Name);
                formatter.AppendArgument("PropertyValue", stringValue);

                return false;
            }

            return true;
        }
    }
}
