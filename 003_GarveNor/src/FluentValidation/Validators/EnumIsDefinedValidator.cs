using GarveNor.CodeContracts;
using GarveNor.Extensions;
using FluentValidation.Internal;
using FluentValidation.Resources;
using FluentValidation.Validators;
using Newtonsoft.Json.Linq;
using GarveNor.Mappers;

namespace GarveNor.FluentValidation.Validators
{
    /// <summary>
    /// Fails when a non-blank value cannot be converted to TEnum by the mapper; null and blank
    /// pass.
    /// </summary>
    public class EnumIsDefinedValidator<TEnum> : PropertyValidator
    {
        private readonly IEnumMapper enumMapper;

        public EnumIsDefinedValidator(IEnumMapper enumMapper)
            : base("The field '{PropertyName}' has invalid value '{PropertyValue}'. It must be of type '{ExpectedTypeName}'.")
        {
            Guard.IsNotNull(enumMapper, nameof(enumMapper));
            this.enumMapper = enumMapper;

            Options.ErrorCodeSource = new StaticStringSource(nameof(EnumIsDefinedValidator<TEnum>));
        }

        protected override bool IsValid(PropertyValidatorContext context)
        {
            var valueToCheck = context.PropertyValue?.ToString();

            return string.IsNullOrWhiteSpace(valueToCheck) || VerifyEnumIsValid(context.PropertyValue.ToString(), context.MessageFormatter);
        }

        /// <summary>
        /// Shared with subclasses so each failure writes the offending token and the type name into
        /// the message.
        /// </summary>
        protected bool VerifyEnumIsValid(string stringValue, MessageFormatter formatter)
        {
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
