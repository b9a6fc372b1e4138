/*
 * Runs the allowed-values check only while a condition on the model is true. When the condition is
 * false, the property passes whatever it holds.
 */
using System;
using GarveNor.CodeContracts;
using FluentValidation;
using GarveNor.Mappers;

namespace GarveNor.FluentValidation.Validators
{
    public class EnumAllowedValuesWhenValidator<TObject, TEnum> : EnumAllowedValuesValidator<TEnum> where TEnum : Enum
    {
        private readonly Func<TObject, bool> conditionFunc;

        public EnumAllowedValuesWhenValidator(IEnumMapper enumMapper, TEnum[] allowedValues, Func<TObject, bool> conditionFunc)
            : base(enumMapper, allowedValues)
        {
            Guard.IsNotNull(conditionFunc, nameof(conditionFunc));

            this.conditionFunc = conditionFunc;
        }

        public override bool IsValid<T>(ValidationContext<T> context, object value)
        {
            // The cast through object lets the generic context be read as TObject. A model of
            // another type throws InvalidCastException.
            var execute = conditionFunc((TObject) (object) context.InstanceToValidate);
            
            return !execute || base.IsValid(context, value);
        }
    }
}
