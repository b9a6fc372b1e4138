using GarveNor.CodeContracts;
using FluentValidation.Resources;
using FluentValidation.Validators;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators
{
    /// <summary>
    /// <see cref="FluentValidation"/> (https://fluentvalidation.net/) Validator for coordinates nodes.
    /// </summary>
    public sealed class CoordinateNodesValidator : PropertyValidator
    {
        private readonly ICoordinateNodesValidatorService service;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CoordinateNodesValidator(ICoordinateNodesValidatorService service): base("")
        {
            service.IsNotNull(nameof(service));
            this.service = service;
            // The base message is empty because IsValid picks the message per failure code at run
            // time; only the error code is fixed here.
            Options.ErrorCodeSource = new StaticStringSource(nameof(CoordinateNodesValidator));
        }

        /// <summary>
        /// Determines whether the specified context is valid.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns></returns>
        protected override bool IsValid(PropertyValidatorContext context)
        {
            // The rule reads the whole owning object, not the property value, since the check
            // compares three coordinate arrays against each other.
            var result = service.Validate(context.Instance as IExcelHasNodeCoordinates);

            switch (result.Code)
            {
                case CoordinateNodesValidationErrorCode.None:
                    return true;
                case CoordinateNodesValidationErrorCode.NotEqualLengths:
                    // Missing or empty arrays are also reported under this code, so the message
                    // covers a null column as well as differing counts.
                    Options.ErrorMessageSource = new StaticStringSource("The coordinate fields do not have an equal number of values.");
                    return false;
                case CoordinateNodesValidationErrorCode.NotAllDoubles:
                    Options.ErrorMessageSource =
                        new StaticStringSource($"The field '{result.FieldName}' contains one or more values that could not be parsed as a number.");
                    return false;
                default:
                    // Any code added to the enum must get a case here, or validation throws
                    // instead of reporting.
                    throw new System.ArgumentOutOfRangeException();
            }
        }
    }
}
