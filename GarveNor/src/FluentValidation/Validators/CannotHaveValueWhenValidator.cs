/*
 * Fails a property that holds any non-null value while a condition on the model is true, and
 * passes it otherwise. The condition also gets the enum mapper, and an optional reason is added to
 * the message.
 */
using System;
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using FluentValidation;
using FluentValidation.Validators;

namespace GarveNor.FluentValidation.Validators
{
    public class CannotHaveValueWhenValidator<TModel> : PropertyValidator<TModel, object>
    {
        private readonly IEnumMapper _enumMapper;
        private readonly Func<TModel, IEnumMapper, bool> _condition;

        private readonly string _reason;

        /// <summary>
        /// Wraps a condition that does not need the mapper, so both constructors store the same
        /// two-argument delegate.
        /// </summary>
        public CannotHaveValueWhenValidator(IEnumMapper enumMapper, Func<TModel, bool> condition, string reason = null)
            : this(enumMapper, (model, mapper) => condition(model), reason)
        {
        }
        
        public CannotHaveValueWhenValidator(IEnumMapper enumMapper, Func<TModel, IEnumMapper, bool> condition, string reason = null)
        {
            Guard.IsNotNull(enumMapper, nameof(enumMapper));
            Guard.IsNotNull(condition, nameof(condition));

            _enumMapper = enumMapper;
            this._condition = condition;
            _reason = reason;
        }

        public override string Name => nameof(CannotHaveValueWhenValidator<TModel>);

        protected override string GetDefaultMessageTemplate(string errorCode) => "The field '{PropertyName}' cannot have a value at this time.{Reason}";

        public override bool IsValid(ValidationContext<TModel> context, object value)
        {
            // Only null skips the check, so an empty or whitespace string still counts as a value
            // here.
            if (!Equals(value, null))
            {
                var result = _condition(context.InstanceToValidate, _enumMapper);

                if (result)
                {
                    // The leading space makes the message read 'at this time. <reason>'. With no
                    // reason the argument is empty and the message ends at the full stop.
                    context.MessageFormatter.AppendArgument("Reason", string.IsNullOrWhiteSpace(_reason) ? string.Empty : $" {_reason}");

                    return false;
                }
            }

            return true;
        }
    }
}
