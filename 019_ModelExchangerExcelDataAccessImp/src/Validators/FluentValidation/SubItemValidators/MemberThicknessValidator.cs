using GarveNor.CodeContracts;
using FluentValidation.Resources;
using FluentValidation.Validators;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators
{
    /// <summary>
    /// <see cref="FluentValidation"/> (https://fluentvalidation.net/) Validator for member thickness.
    /// </summary>
    public sealed class MemberThicknessValidator : PropertyValidator
    {
        private readonly IMemberThicknessValidatorService validatorService;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="validatorService"></param>
        public MemberThicknessValidator(IMemberThicknessValidatorService validatorService) : base("Error parsing the field '{PropertyName}'. {Reason}")
        {
            validatorService.IsNotNull(nameof(validatorService));

            this.validatorService = validatorService;

            Options.ErrorCodeSource = new StaticStringSource(nameof(MemberThicknessValidator));
        }

        /// <summary>
        /// Determines whether the specified context is valid.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        protected override bool IsValid(PropertyValidatorContext context)
        {
            // The cast assumes the rule is attached to an ExcelMemberThickness property; any other
            // type throws.
            var result = validatorService.IsValid((ExcelMemberThickness) context.PropertyValue);
            if (result.IsValid)
            {
                return true;
            }

            // Supplies the {Reason} placeholder; the service puts the human-readable text in
            // WrongValue and Reason alike via the two-argument constructor.
            context.MessageFormatter.AppendArgument(nameof(result.Reason), result.Reason);
            return false;
        }
    }
}
