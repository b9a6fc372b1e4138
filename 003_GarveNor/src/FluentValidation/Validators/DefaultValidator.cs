using System;
using GarveNor.CodeContracts;
using FluentValidation.Resources;
using FluentValidation.Validators;

namespace GarveNor.FluentValidation.Validators
{
    /// <summary>
    /// Used to apply defaults, not to validate: it runs the setter and always passes.
    /// </summary>
    public class DefaultValidator<TModel> : PropertyValidator
    {
        private readonly Action<TModel> setterAction;
        private readonly bool applyAlways;

        public DefaultValidator(Action<TModel> setterAction, bool applyAlways = false)
            : base("defaultValue")
        {
            Guard.IsNotNull(setterAction, nameof(setterAction));

            this.setterAction = setterAction;
            this.applyAlways = applyAlways;

            Options.ErrorCodeSource = new StaticStringSource(nameof(DefaultValidator<TModel>));
        }


        protected override bool IsValid(PropertyValidatorContext context)
        {
            // With applyAlways set, the setter runs even when a value is present and overwrites
            // it.
            if (context.PropertyValue == null || applyAlways)
            {
                this.setterAction((TModel) context.Instance);
            }
            else
            {
                // Whitespace-only strings are treated as missing and get the default as well.
                if (context.PropertyValue is string && string.IsNullOrWhiteSpace((string) context.PropertyValue))
                {
                    this.setterAction((TModel) context.Instance);
                }
            }

            return true;
        }
    }
}
