/*
 * Property validator for an ExcelMemberThickness value that hands the value to an
 * IMemberThicknessValidatorService and, on failure, adds the service's reason text to the message.
 */
using GarveNor.CodeContracts;
using FluentValidation;
using GarveNor.FluentValidation.Validators;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators
{
    /// <summary>
    /// <see cref="FluentValidation"/> (https://fluentvalidation.net/) Validator for member thickness.
    /// </summary>
    public sealed class MemberThicknessValidator : AnyModelPropertyValidator
    {
        private readonly IMemberThicknessValidatorService validatorService;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="validatorService"></param>
        public MemberThicknessValidator(IMemberThicknessValidatorService validatorService)
        {
            // Fails at construction on a null service, since IsValid calls it on every validation.
            validatorService.IsNotNull(nameof(validatorService));

            this.validatorService = validatorService;
        }

        public override string Name => nameof(MemberThicknessValidator);

        /// <summary>
        /// IsValid fills {Reason} only on failure, with a sentence from the service.
        /// </summary>
        protected override string GetDefaultMessageTemplate(string errorCode) => "Error parsing the field '{PropertyName}'. {Reason}";

        /// <summary>
        /// Determines whether the specified context is valid.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="value">The property value.</param>
        /// <returns></returns>
        public override bool IsValid<T>(ValidationContext<T> context, object value)
        {
            // The direct cast throws InvalidCastException if the rule is set on a property of
            // another type; a null value casts without error and the service reports it as
            // required.
            var result = validatorService.IsValid((ExcelMemberThickness) value);
            if (result.IsValid)
            {
                return true;
            }

            // Reason is used, not WrongValue; the service builds its results with the two-argument
            // ValidationData constructor, which copies the text into both.
            context.MessageFormatter.AppendArgument(nameof(result.Reason), result.Reason);
            return false;
        }
    }
}
