using System;
using System.Globalization;
using FluentValidation;

namespace GarveNor.FluentValidation.Validators
{
    /// <summary>
    /// Accepts "#RRGGBB" or "#AARRGGBB" hex codes; blank values pass.
    /// </summary>
    public class ColorFormatValidator : AnyModelPropertyValidator
    {
        public ColorFormatValidator()
        {
        }

        public override string Name => nameof(ColorFormatValidator);

        protected override string GetDefaultMessageTemplate(string errorCode) => "The field '{PropertyName}' has invalid color format '{PropertyValue}'.";

        public override bool IsValid<T>(ValidationContext<T> context, object propertyValue)
        {
            if (!string.IsNullOrWhiteSpace(propertyValue?.ToString()))
            {
                var value = propertyValue.ToString();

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
                // Writes null back through reflection to normalise whitespace to null; the property
                // is found by the last part of PropertyPath, as a child or collection rule puts the
                // parent path and index before it ("Members[0].Color").
                var property = context.InstanceToValidate.GetType().GetProperty(context.PropertyPath.Substring(context.PropertyPath.LastIndexOf('.') + 1));

                property.SetValue(context.InstanceToValidate, null);
            }

            return true;
        }
    }
}
