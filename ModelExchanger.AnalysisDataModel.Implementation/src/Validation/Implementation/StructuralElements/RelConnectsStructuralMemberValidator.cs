/*
 * Registers validation rules for a RelConnectsStructuralMember relation: the connected member must
 * be present, the position must be a declared enum value, and the shared constraint rules are
 * added with ForcePerLength and RotationalStiffness as their nullable quantity types. All rules
 * are set up once in the constructor, and the reference validator is passed on to the
 * AnalysisObjectValidator base.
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
	///     Validator for the <see cref="RelConnectsStructuralMember" /> type.
	/// </summary>
	public sealed class RelConnectsStructuralMemberValidator
        : AnalysisObjectValidator<RelConnectsStructuralMember>
    {
        /// <summary>
        ///     A constructor for <see cref="RelConnectsStructuralMemberValidator" />.
        /// </summary>
        /// <param name="referenceValidator">
        ///     Reference validator for validating <see cref="RelConnectsStructuralMember" />.
        /// </param>
        public RelConnectsStructuralMemberValidator(
            IReferenceValidator<RelConnectsStructuralMember> referenceValidator)
            : base(referenceValidator)
        {
            this.RuleFor(x => x.Member)
                .NotNull();
            // IsInEnum rejects a Position that is not one of its enum's declared members, such as
            // an arbitrary integer cast to the enum type.
            this.RuleFor(x => x.Position)
                .IsInEnum();

            this.AddConstraintValidationRules<RelConnectsStructuralMember, ForcePerLength?, RotationalStiffness?>();
        }
    }
}
