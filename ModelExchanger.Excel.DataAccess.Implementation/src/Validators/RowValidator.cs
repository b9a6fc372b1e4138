/*
 * Validates one Excel row object against the validator that the factory returns for its runtime
 * type. The unit system is passed to that validator through the root context data. Any failures
 * become a single error-severity result that carries the row object. Null is returned both when
 * the type has no validator and when validation passes, so callers must read null as "nothing to
 * report".
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Validators
{
    using System.Linq;

    using GarveNor.CodeContracts;
    using GarveNor.FluentValidation;
    using GarveNor.Validation.Messages;

    using global::FluentValidation;
    using global::FluentValidation.Results;

    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.Excel.DataAccess.Models.Interfaces;

    using ValidationResult = GarveNor.FluentValidation.ValidationResult;

    public sealed class RowValidator : IRowValidator
    {
        private readonly IValidatorFactory validatorFactory;

        public RowValidator(IValidatorFactory validatorFactory)
        {
            this.validatorFactory = validatorFactory.IsNotNull(nameof(validatorFactory));
        }

        public ValidationResult Validate(IExcelModuleObject excelRowObject, SystemOfUnits unitSystem)
        {
            excelRowObject.IsNotNull(nameof(excelRowObject));
            unitSystem.IsDefined(nameof(unitSystem));
            // The lookup uses the runtime type, not the declared interface, so each concrete row
            // class needs its own registered validator.
            var validator = this.validatorFactory.GetValidator(excelRowObject.GetType());
            if (validator == null)
            {
                return null;
            }

            // The key "SystemOfUnits" is a plain string, so any rule that reads the unit system
            // from the context must use exactly this key.
            var typeValidationContext = new ValidationContext<object>(excelRowObject)
                                        {
                                            RootContextData = { { "SystemOfUnits", unitSystem } }
                                        };
            var validation = validator.Validate(typeValidationContext);
            // Each failure keeps its property name, message, code and placeholder values. A
            // missing placeholder dictionary is replaced with an empty one, so message formatting
            // never receives null.
            return !validation.IsValid
                       ? new ValidationResult(excelRowObject, validation.Errors.Select(vm => new ValidationMessageBase(vm.PropertyName, vm.ErrorMessage, vm.ErrorCode, vm.FormattedMessagePlaceholderValues ?? new System.Collections.Generic.Dictionary<string, object>())).ToArray(), ValidationMessageSeverity.Error)
                       : null;
        }
    }
}
