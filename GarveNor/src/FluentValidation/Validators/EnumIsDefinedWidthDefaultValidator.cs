/*
 * Adds a default to the enum check. When the value is null or an empty string, the setter writes a
 * default onto the model and the property passes. Any other value goes through the base enum
 * check.
 */
using System;
using GarveNor.CodeContracts;
using FluentValidation;
using GarveNor.Mappers;

namespace GarveNor.FluentValidation.Validators
{
    public class EnumIsDefinedWidthDefaultValidator<TModel, TEnum> : EnumIsDefinedValidator<TEnum> where TEnum : struct, IConvertible
    {
        private readonly Action<TModel> setterFunc;

        public EnumIsDefinedWidthDefaultValidator(IEnumMapper enumMapper, Action<TModel> setterFunc)
            : base(enumMapper)
        {
            Guard.IsNotNull(enumMapper, nameof(enumMapper));
            Guard.IsNotNull(setterFunc, nameof(setterFunc));

            this.setterFunc = setterFunc;
        }

        public override bool IsValid<T>(ValidationContext<T> context, object value)
        {
            var valueAsString = value?.ToString();

            // This uses IsNullOrEmpty, so a string of spaces skips the setter and then passes the
            // base class's blank check.
            if (string.IsNullOrEmpty(valueAsString))
            {
                this.setterFunc((TModel) (object) context.InstanceToValidate);

                return true;
            }
            else
            {
                return base.IsValid(context, value);
            }
        }
    }
}
