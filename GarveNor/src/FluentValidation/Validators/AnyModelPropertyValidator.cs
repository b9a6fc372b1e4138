using FluentValidation;
using FluentValidation.Validators;

namespace GarveNor.FluentValidation.Validators
{
    /// <summary>
    /// Base of the validators that name no model type, so one instance serves a rule of any model
    /// and any property type. FluentValidation only takes validators typed on the rule's model, so
    /// these are added with <see cref="FluentValidationExtensions"/>.SetValidator.
    /// </summary>
    public abstract class AnyModelPropertyValidator : IPropertyValidator
    {
        public abstract string Name { get; }

        string IPropertyValidator.GetDefaultMessageTemplate(string errorCode) => GetDefaultMessageTemplate(errorCode);

        protected abstract string GetDefaultMessageTemplate(string errorCode);

        public abstract bool IsValid<T>(ValidationContext<T> context, object value);
    }
}
