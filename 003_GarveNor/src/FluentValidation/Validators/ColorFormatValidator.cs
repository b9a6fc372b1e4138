using System;
using System.Globalization;
using FluentValidation.Validators;

namespace GarveNor.FluentValidation.Validators
{
    /// <summary>
    /// Accepts "#RRGGBB" or "#AARRGGBB" hex codes; blank values pass.
    /// </summary>
    public class ColorFormatValidator : PropertyValidator
    {
        public ColorFormatValidator()
            : base("The field '{PropertyName}' has invalid color format '{PropertyValue}'.")
        {
        }

        protected override bool IsValid(PropertyValidatorContext context)
        {
            if (!string.IsNullOrWhiteSpace(context.PropertyValue?.ToString()))
            {
                var value = context.PropertyValue.ToString();

                if (!value.StartsWith("#"))
                {
                    return false;
                }

                value = value.Substring(1);

                if (value.Length != 6 && value.Length != 8)
                {
                    return false;
                }

                // The six-digit form gets an "FF" alpha prefix, so "#12AB34" is parsed as
                // "FF12AB34".
                value = value.Length == 6 ? "FF" + value : value;

                // Eight hex digits always fit in a uint, so this only rejects characters that are
                // not hex digits.
                if (!uint.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out _))
                {
                    return false;
                }
            }
            else
            {
                // Writes null back through reflection to normalise whitespace to null; this throws
                // if PropertyName does not match a public property of the instance.
                var property = context.Instance.GetType().GetProperty(context.PropertyName);

                property.SetValue(context.Instance, null);
            }

            return true;
        }
    }
}
