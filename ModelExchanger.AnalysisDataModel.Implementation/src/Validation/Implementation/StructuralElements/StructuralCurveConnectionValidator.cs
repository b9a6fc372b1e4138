/*
 * Validates a StructuralCurveConnection. It must reference at least one of Member or MemberRib and
 * have a declared CoordinateSystem value. It also gets the shared coordinate-definition and
 * constraint rules, with Pressure and RotationalStiffnessPerLength as the quantity types.
 * Everything is registered in the constructor on top of the AnalysisObjectValidator base.
 */
using ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Shared;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.StructuralElements
{
    #region Using Directives

    using FluentValidation;

    #endregion

    /// <summary>
	///     Validator for the <see cref="StructuralCurveConnection" /> type.
	/// </summary>
	public sealed class StructuralCurveConnectionValidator
        : AnalysisObjectValidator<StructuralCurveConnection>
    {
        /// <summary>
        ///     A constructor for <see cref="StructuralCurveConnectionValidator" />.
        /// </summary>
        /// <param name="referenceValidator">
        ///     Reference validator for validating <see cref="StructuralCurveConnection" />.
        /// </param>
        public StructuralCurveConnectionValidator(
            IReferenceValidator<StructuralCurveConnection> referenceValidator)
            : base(referenceValidator)
        {
            // Together these two conditional rules require at least one reference: if both are
            // null each rule fires, giving two errors; if one is set, the rule for the other is
            // skipped; with both set, neither rule applies.
            this.When(
                instance => instance.MemberRib == null,
                () => this.RuleFor(instance => instance.Member)
                    .NotNull());
            this.When(
                instance => instance.Member == null,
                () => this.RuleFor(instance => instance.MemberRib)
                    .NotNull());
            this.RuleFor(instance => instance.CoordinateSystem)
                .IsInEnum();

            this.AddCoordinateDefinitionValidationRules();
            this.AddConstraintValidationRules<StructuralCurveConnection, Pressure?, RotationalStiffnessPerLength?>();
        }
    }
}
