/*
 * Validates rigid link connections: Nodes must exist and hold exactly two entries, HingesPosition
 * must be a defined enum value, and the same shared constraint rules as for rigid crosses are
 * added.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.StructuralElements
{
    using System.Collections.Generic;

    using FluentValidation;

    using ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Shared;
    using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
    using ModelExchanger.AnalysisDataModel.StructuralElements;

    using UnitsNet;

    public sealed class RelConnectsRigidLinkValidator : AnalysisObjectValidator<RelConnectsRigidLink>
    {
        /// <summary>
        /// The base constructor adds the unique-name and reference rules only when this type is an
        /// IStructuralAnalysisObject.
        /// </summary>
        public RelConnectsRigidLinkValidator(IReferenceValidator<RelConnectsRigidLink> referenceValidator)
            : base(referenceValidator)
        {
            this.RuleFor(x => x.Nodes)
                .NotNull()
                .Custom(
                    (nodes, context) =>
                        {
                            // Any count other than two fails, e.g. three nodes. The pattern also
                            // matches null, so a null list can fail here as well as in NotNull.
                            if (nodes is not { Count: 2 })
                            {
                                context.AddFailure(
                                    new global::FluentValidation.Results.ValidationFailure(
                                        "Nodes",
                                        "Nodes can only contain two elements")
                                        {
                                            // AnalysisModelValidator copies this code into the
                                            // message's error code and passes the empty
                                            // placeholder dictionary through unchanged.
                                            ErrorCode = "NumberOfNodes",
                                            FormattedMessagePlaceholderValues =
                                                new Dictionary<string, object>()
                                        });
                            }
                        });

            // IsInEnum rejects numeric values that are not defined members of the enum.
            this.RuleFor(x => x.HingesPosition).IsInEnum();

            ConstraintValidationRules.AddConstraintValidationRules<RelConnectsRigidLink, ForcePerLength?, Force?, RotationalStiffness?, Torque?>(this);
        }
    }
}
