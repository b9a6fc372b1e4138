/*
 * Validates rigid cross connections: both 1D members must be set, and shared constraint rules are
 * added with nullable ForcePerLength, Force, RotationalStiffness and Torque as their value types.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.StructuralElements
{
    using FluentValidation;

    using ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Shared;
    using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
    using ModelExchanger.AnalysisDataModel.StructuralElements;

    using UnitsNet;

    public sealed class RelConnectsRigidCrossValidator : AnalysisObjectValidator<RelConnectsRigidCross>
    {
        /// <summary>
        /// The base constructor adds the unique-name and reference rules only when the type is an
        /// IStructuralAnalysisObject.
        /// </summary>
        public RelConnectsRigidCrossValidator(IReferenceValidator<RelConnectsRigidCross> referenceValidator)
            : base(referenceValidator)
        {
            this.RuleFor(x => x.Member1DMaster).NotNull();
            this.RuleFor(x => x.Member1DSlave).NotNull();

            ConstraintValidationRules.AddConstraintValidationRules<RelConnectsRigidCross, ForcePerLength?, Force?, RotationalStiffness?, Torque?>(this);
        }
    }
}
