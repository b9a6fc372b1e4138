/*
 * Validates ModelInformation with the parameterless base constructor's Id and Name rules, and also
 * requires both ignore lists to be non-null and NationalCode to be a defined enum value.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation
{
    using FluentValidation;

    using ModelExchanger.AnalysisDataModel.Enums;

    public sealed class ModelInformationValidator : AnalysisObjectValidator<ModelInformation>
    {
        public ModelInformationValidator()
        {
            this.RuleFor(instance => instance.IgnoredObjects).NotNull();
            this.RuleFor(instance => instance.IgnoredGroups).NotNull();
            this.RuleFor(instance => instance.NationalCode).IsInEnum();
        }
    }
}
