/*
 * Property validator that passes the property's text to an IEdgeShapesValidatorService and, on
 * failure, puts the segment the service reported as wrong into the message template.
 */
using GarveNor.CodeContracts;
using FluentValidation;
using GarveNor.FluentValidation.Validators;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators
{
    /// <summary>
    /// <see cref="FluentValidation"/> (https://fluentvalidation.net/) Validator for edge shapes.
    /// </summary>
    public sealed class EdgeShapesValidator : AnyModelPropertyValidator
    {
        private readonly IEdgeShapesValidatorService validatorService;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public EdgeShapesValidator(IEdgeShapesValidatorService validatorService)
        {
            // Fails at construction on a null service, since IsValid calls it on every validation.
            validatorService.IsNotNull(nameof(validatorService));

            this.validatorService = validatorService;
        }

        public override string Name => nameof(EdgeShapesValidator);

        /// <summary>
        /// FluentValidation fills {PropertyName}; {WrongValue} comes from the argument added in
        /// IsValid.
        /// </summary>
        protected override string GetDefaultMessageTemplate(string errorCode) => "Error parsing the field '{PropertyName}'. The value '{WrongValue}' is not recognized as a correct value.";

        /// <summary>
        /// Determines whether the specified context is valid.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="value">The property value.</param>
        /// <returns></returns>
        public override bool IsValid<T>(ValidationContext<T> context, object value)
        {
            // A null property value is passed on as null through ?. and the service decides;
            // EdgeShapesValidatorService treats it as valid.
            var result = validatorService.IsValid(value?.ToString());
            if (result.IsValid)
            {
                return true;
            }

            // The argument name matches the {WrongValue} placeholder, so the message shows only
            // the failing segment, not the whole field.
            context.MessageFormatter.AppendArgument(nameof(result.WrongValue), result.WrongValue);
            return false;
        }
    }
}
