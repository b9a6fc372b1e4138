/*
 * Makes a property required while a condition on the model holds. It is built either with the enum
 * mapper, so the condition can read enum-valued strings, or with a plain condition and its own
 * message. The constructor used sets the name and message template, and IsValid chooses which
 * delegate to run from the fields that are set.
 */
using System;
using GarveNor.CodeContracts;
using FluentValidation;
using FluentValidation.Validators;
using GarveNor.Mappers;

namespace GarveNor.FluentValidation.Validators
{
    public sealed class RequiredWhenGenericValidator<TModel> : PropertyValidator<TModel, object>
    {
        private readonly IEnumMapper enumMapper;
        private readonly Func<TModel, IEnumMapper, bool> condition;

        private readonly Func<TModel, bool> conditionWithoutEnumMapper;

        private readonly string name;
        private readonly string messageTemplate;

        /// <summary>
        /// Adapts a condition that does not need the mapper to the two-argument form; it keeps the
        /// fixed name and message of the mapper constructor.
        /// </summary>
        public RequiredWhenGenericValidator(IEnumMapper enumMapper, Func<TModel, bool> condition)
            : this(enumMapper, (model, mapper) => condition(model))
        { 
        }

        public RequiredWhenGenericValidator(IEnumMapper enumMapper, Func<TModel, IEnumMapper, bool> condition)
        {
            Guard.IsNotNull(enumMapper, nameof(enumMapper));
            Guard.IsNotNull(condition, nameof(condition));

            this.enumMapper = enumMapper;
            this.condition = condition;

            this.name = "RequiredWhenValidator";
            this.messageTemplate = "The field '{PropertyName}' is required.";
        }

        /// <summary>
        /// The message given here becomes the template, so it can use placeholders such as
        /// {PropertyName}.
        /// </summary>
        public RequiredWhenGenericValidator(Func<TModel, bool> condition, string message)
        {
            this.conditionWithoutEnumMapper = Guard.IsNotNull(condition, nameof(condition));
            this.enumMapper = null;
            this.condition = null;

            this.name = nameof(RequiredWhenGenericValidator<TModel>);
            this.messageTemplate = message;
        }

        public override string Name => name;

        protected override string GetDefaultMessageTemplate(string errorCode) => messageTemplate;

        public override bool IsValid(ValidationContext<TModel> context, object value)
        {
            var modelInstance = context.InstanceToValidate;

            var conditionResult = false;

            // The mapper form runs when its fields are set. The mapper-free constructor leaves
            // them null, so the second branch runs instead.
            if (this.condition != null && this.enumMapper != null)
            {
                conditionResult = this.condition(modelInstance, this.enumMapper);
            }
            else if (this.conditionWithoutEnumMapper != null)
            {
                conditionResult = this.conditionWithoutEnumMapper(modelInstance);
            }
            else
            {
                throw new Exception("No valid condition specified to execute");
            }

            // Only null counts as missing here, so an empty or whitespace string passes, unlike
            // the blank test in the other required-when validators.
            if (conditionResult && Equals(value, null))
            {
                return false;
            }

            return true;
        }

    }
}
