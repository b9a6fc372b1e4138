/*
 * Validates a load combination by registering FluentValidation rules in the constructor, on top of
 * the rules from the AnalysisObjectValidator base. The category decides the rest: it controls
 * whether a national standard is required or forbidden, and whether a type value is expected or
 * only warned about. The combination's own entries are also checked for count and for unique load
 * case names.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{
    using System.Linq;

    using FluentValidation;

    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
    using ModelExchanger.AnalysisDataModel.Loads;

    /// <summary>
    /// Validation for a <see cref="StructuralLoadCombination"/>
    /// </summary>
    public sealed class StructuralLoadCombinationValidator : AnalysisObjectValidator<StructuralLoadCombination>
    {
        /// <summary>
        /// Array that contains the categories which may have one of the <see cref="LoadCaseCombinationType"/> values
        /// </summary>
        private readonly LoadCaseCombinationCategory[] categoriesWhichMayHaveTypeValue = new LoadCaseCombinationCategory[]
                                                                                             {
                                                                                                 LoadCaseCombinationCategory.UltimateLimitState,
                                                                                                 LoadCaseCombinationCategory.ServiceabilityLimitState,
                                                                                                 LoadCaseCombinationCategory.NotDefined
                                                                                             };

        /// <summary>
        /// Initializes a new instance of the <see cref="StructuralLoadCombinationValidator"/> class.
        /// </summary>
        /// <param name="referenceValidator">The <see cref="IReferenceValidator{T}"/></param>
        public StructuralLoadCombinationValidator(IReferenceValidator<StructuralLoadCombination> referenceValidator)
            : base(referenceValidator)
        {
            this.RuleFor(instance => instance.Category).IsInEnum();
            // This rule and the next are mutually exclusive through their When conditions, so
            // exactly one applies: outside AccordingNationalStandard any national standard is an
            // error.
            this.RuleFor(instance => instance.NationalStandard).Null().WithMessage(
                "'National Standard' must be empty when 'Category' is not 'AccordingNationalStandard'").When(instance => instance.Category != LoadCaseCombinationCategory.AccordingNationalStandard);
            this.RuleFor(instance => instance.NationalStandard).NotNull().IsInEnum().When(instance => instance.Category == LoadCaseCombinationCategory.AccordingNationalStandard);

            // The combination is validated as a collection of entries, so an empty combination
            // fails here.
            this.RuleFor(instance => instance).Must(instance => instance.Count > 0).WithMessage("At least 1 load case needs to be added to the combination");
            // Uniqueness is judged by load case name, not by reference. For example, names A, A, B
            // give 2 distinct against a count of 3, so the rule fails.
            this.RuleFor(instance => instance).Must(instance => instance.Select(data => data.LoadCase.Name).Distinct().Count() == instance.Count).WithMessage("A load case can only be added once to a combination.");
            // Each When uses ApplyConditionTo.CurrentValidator, so it guards only the validator
            // just before it. WithSeverity and WithMessage follow Null, so only a type on another
            // category is a warning; an out-of-range type on the listed categories stays an error.
            this.RuleFor(instance => instance.Type).IsInEnum().When(
                instance => this.categoriesWhichMayHaveTypeValue.Contains(instance.Category), ApplyConditionTo.CurrentValidator).Null().When(instance => !this.categoriesWhichMayHaveTypeValue.Contains(instance.Category), ApplyConditionTo.CurrentValidator).WithSeverity(Severity.Warning).WithMessage(
                "'{PropertyName}' should be empty when 'Category' is neither 'UltimateLimitState', 'ServiceabilityLimitState' and 'NotDefined'.");
        }
    }
}
