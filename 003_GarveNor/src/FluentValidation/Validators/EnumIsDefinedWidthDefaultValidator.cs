using System;
using GarveNor.CodeContracts;
using FluentValidation.Validators;
using GarveNor.Mappers;

namespace GarveNor.FluentValidation.Validators
{
    public class EnumIsDefinedWidthDefaultValidator<TModel, TEnum> : EnumIsDefinedValidator<TEnum> where TEnum : struct, IConvertible
    {
        private readonly Action<TModel> setterFunc;

        /// <summary>
        /// The enumMapper check repeats the one made in the base constructor.
        /// </summary>
        public EnumIsDefinedWidthDefaultValidator(IEnumMapper enumMapper, Action<TModel> setterFunc)
            : base(enumMapper)
        {
            Guard.IsNotNull(enumMapper, nameof(enumMapper));
            Guard.IsNotNull(setterFunc, nameof(setterFunc));

            this.setterFunc = setterFunc;
        }

        protected override bool IsValid(PropertyValidatorContext context)
        {
            var valueAsString = context.PropertyValue?.ToString();

            // Only null or empty triggers the default; whitespace-only text goes to the base
            // check, which accepts it as blank without setting a default.
            if (string.IsNullOrEmpty(valueAsString))
            {
                this.setterFunc((TModel) context.Instance);

                return true;
            }
            else
            {
                return base.IsValid(context);
            }
        }
    }
}
