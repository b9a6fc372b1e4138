using GarveNor.CodeContracts;
using FluentValidation;
using GarveNor.FluentValidation.Validators;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators
{
    /// <summary>
    /// <see cref="FluentValidation"/> (https://fluentvalidation.net/) Validator for coordinates nodes.
    /// </summary>
    public sealed class CoordinateNodesValidator : AnyModelPropertyValidator
    {
        private readonly ICoordinateNodesValidatorService service;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CoordinateNodesValidator(ICoordinateNodesValidatorService service)
        {
            service.IsNotNull(nameof(service));
            this.service = service;
            // The base message is only a placeholder because IsValid picks the message per failure
            // code at run time; only the error code is fixed here.
        }

        public override string Name => nameof(CoordinateNodesValidator);

        protected override string GetDefaultMessageTemplate(string errorCode) => "{Reason}";

        /// <summary>
        /// Determines whether the specified context is valid.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="value">The property value.</param>
        /// <returns></returns>
        public override bool IsValid<T>(ValidationContext<T> context, object value)
        {
            // The rule reads the whole owning object, not the property value, since the check
            // compares three coordinate arrays against each other.
            var result = service.Validate(context.InstanceToValidate as IExcelHasNodeCoordinates);

            switch (result.Code)
            {
                case CoordinateNodesValidationErrorCode.None:
                    return true;
                case CoordinateNodesValidationErrorCode.NotEqualLengths:
                    // Missing or empty arrays are also reported under this code, so the message
                    // covers a null column as well as differing counts.
                    context.MessageFormatter.AppendArgument("Reason", "The coordinate fields do not have an equal number of values.");
                    return false;
                case CoordinateNodesValidationErrorCode.NotAllDoubles:
                    context.MessageFormatter.AppendArgument("Reason",
                        $"The field '{result.FieldName}' contains one or more values that could not be parsed as a number.");
                    return false;
                default:
                    // Any code added to the enum must get a case here, or validation throws
                    // instead of reporting.
                    throw new System.ArgumentOutOfRangeException();
            }
        }
    }
}
