using System;
using GarveNor.CodeContracts;
using FluentValidation;
using GarveNor.FluentValidation.Validators;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators
{
    /// <summary>
    /// <see cref="FluentValidation"/> (https://fluentvalidation.net/) Validator for string enum collection.
    /// </summary>
    public sealed class StringEnumCollectionValidator<TEnum> : AnyModelPropertyValidator
        where TEnum : struct, IConvertible
    {
        private readonly IStringEnumCollectionValidatorService<TEnum> validatorService;
        private readonly string errorCodes;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="validatorService">The validator service.</param>
        /// <param name="errorCodes">The error codes.</param>
        public StringEnumCollectionValidator(IStringEnumCollectionValidatorService<TEnum> validatorService,
            string errorCodes)
        {
            validatorService.IsNotNull(nameof(validatorService));

            this.validatorService = validatorService;

            // The error code is passed by the caller so each enum field reports its own code.
            this.errorCodes = errorCodes;
        }

        public override string Name => errorCodes;

        protected override string GetDefaultMessageTemplate(string errorCode) => "Error parsing the field '{PropertyName}'. The value '{WrongValue}' is not recognized as a correct value.";

        /// <summary>
        /// Determines whether the specified context is valid.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="value">The property value.</param>
        /// <returns></returns>
        public override bool IsValid<T>(ValidationContext<T> context, object value)
        {
            // The property is read as text; null yields a null field, which the service accepts.
            var result = validatorService.IsValid(value?.ToString());

            if (result.IsValid)
            {
                return true;
            }

            context.MessageFormatter.AppendArgument(nameof(result.WrongValue), result.WrongValue);
            return false;
        }
    }
}
