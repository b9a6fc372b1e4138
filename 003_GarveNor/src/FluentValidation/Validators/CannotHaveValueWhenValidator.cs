using System;
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using FluentValidation.Resources;
using FluentValidation.Validators;

namespace GarveNor.FluentValidation.Validators
{
    /// <summary>
    /// Fails when the property has a value and the condition holds; null values always pass.
    /// </summary>
    public class CannotHaveValueWhenValidator<TModel> : PropertyValidator
    {
        private readonly IEnumMapper _enumMapper;
        private readonly Func<TModel, IEnumMapper, bool> _condition;

        private readonly string _reason;

        /// <summary>
        /// Wraps the condition so both constructors share one code path that ignores the mapper.
        /// </summary>
        public CannotHaveValueWhenValidator(IEnumMapper enumMapper, Func<TModel, bool> condition, string reason = null)
            : this(enumMapper, (model, mapper) => condition(model), reason)
        {
        }
        
        public CannotHaveValueWhenValidator(IEnumMapper enumMapper, Func<TModel, IEnumMapper, bool> condition, string reason = null)
            : base("The field '{PropertyName}' cannot have a value at this time.{Reason}")
        {
            Guard.IsNotNull(enumMapper, nameof(enumMapper));
            Guard.IsNotNull(condition, nameof(condition));

            _enumMapper = enumMapper;
            this._condition = condition;
            _reason = reason;

            Options.ErrorCodeSource = new StaticStringSource(nameof(CannotHaveValueWhenValidator<TModel>));
        }


        protected override bool IsValid(PropertyValidatorContext context)
        {
            // Only null counts as no value here, so an empty string still triggers the check.
            if (!Equals(context.PropertyValue, null))
            {
                var result = _condition((TModel) context.Instance, _enumMapper);

                if (result)
                {
                    // Adds a leading space so the reason reads as a separate sentence after the
                    // fixed message, and leaves it empty when no reason is given.
                    context.MessageFormatter.AppendArgument("Reason", string.IsNullOrWhiteSpace(_reason) ? string.Empty : $" {_reason}");

                    return false;
                }
            }

            return true;
        }
    }
}
