namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{
    using FluentValidation;

    using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
    using ModelExchanger.AnalysisDataModel.Loads;

    /// <summary>
    /// Validation for a <see cref="StructuralLoadGroup"/>
    /// </summary>
    public sealed class StructuralLoadGroupValidator : AnalysisObjectValidator<StructuralLoadGroup>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StructuralLoadGroupValidator"/> class.
        /// </summary>
        /// <param name="referenceValidator">The <see cref="IReferenceValidator{T}"/></param>
        public StructuralLoadGroupValidator(IReferenceValidator<StructuralLoadGroup> referenceValidator)
            : base(referenceValidator)
        {
            // Required enum; any undeclared numeric value is rejected.
            this.RuleFor(instance => instance.LoadGroupType).IsInEnum();
            // Relation is optional: null passes, and only a present value must be a declared
            // member.
            this.RuleFor(instance => instance.Relation).IsInEnum().When(instance => instance.Relation.HasValue);
        }
    }
}
