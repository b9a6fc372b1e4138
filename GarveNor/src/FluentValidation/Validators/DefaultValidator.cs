/*
 * Uses the validation pass to fill in defaults. When the property is null or a blank string, or in
 * every case if applyAlways is set, it runs a setter on the model. It always reports success, so
 * it never adds an error.
 */
using System;
using GarveNor.CodeContracts;
using FluentValidation;
using FluentValidation.Validators;

namespace GarveNor.FluentValidation.Validators
{
    public class DefaultValidator<TModel> : PropertyValidator<TModel, object>
    {
        private readonly Action<TModel> setterAction;
        private readonly bool applyAlways;

        public DefaultValidator(Action<TModel> setterAction, bool applyAlways = false)
        {
            Guard.IsNotNull(setterAction, nameof(setterAction));

            this.setterAction = setterAction;
            this.applyAlways = applyAlways;
        }

        public override string Name => nameof(DefaultValidator<TModel>);

        protected override string GetDefaultMessageTemplate(string errorCode) => "defaultValue";

        public override bool IsValid(ValidationContext<TModel> context, object value)
        {
            // applyAlways runs the setter even over an existing value. Otherwise a non-null value
            // only triggers it when it is a string that is empty or whitespace.
            if (value == null || applyAlways)
            {
                this.setterAction(context.InstanceToValidate);
            }
            else
            {
                if (value is string && string.IsNullOrWhiteSpace((string) value))
                {
                    this.setterAction(context.InstanceToValidate);
                }
            }

            return true;
        }
    }
}
