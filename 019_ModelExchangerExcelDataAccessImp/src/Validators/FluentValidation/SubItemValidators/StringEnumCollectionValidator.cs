using System;
using GarveNor.CodeContracts;
using FluentValidation.Resources;
using FluentValidation.Validators;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators
{
    /// <summary>
    /// <see cref="FluentValidation"/> (https://fluentvalidation.net/) Validator for string enum collection.
    /// </summary>
    public sealed class StringEnumCollectionValidator<TEnum> : PropertyValidator
        where TEnum : struct, IConvertible
    {
        private readonly IStringEnumCollectionValidatorService<TEnum> validatorService;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="validatorService">The validator service.</param>
        /// <param name="errorCodes">The error codes.</param>
        public StringEnumCollectionValidator(IStringEnumCollectionValidatorService<TEnum> validatorService,
            string errorCodes) : base("Error parsing the field '{PropertyName}'. The value '{WrongValue}' is not recognized as a correct value.")
        {
            validatorService.IsNotNull(nameof(validatorService));

            this.validatorService = validatorService;

            // The error code is passed by the caller so each enum field reports its own code.
            Options.ErrorCodeSource = new StaticStringSource(errorCodes);
        }

        /// <summary>
        /// Determines whether the specified context is valid.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        protected override bool IsValid(PropertyValidatorContext context)
        {
            // The property is read as text; null yields a null field, which the service accepts.
            var result = validatorService.IsValid(context.PropertyValue?.ToString());

            if (result.IsValid)
            {
                return true;
            }

            context.MessageFormatter.AppendArgument(nameof(result.WrongValue), result.WrongValue);
            return false;
        }
    }
}
