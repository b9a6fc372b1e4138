/*
 * Validates a structural point support by its boundary condition. An in-node support must
 * reference a node. An on-beam support must give a member and its coordinate settings, with
 * exactly one of the relative or absolute position depending on the coordinate definition. Rules
 * in nested When blocks apply only when every enclosing condition holds. Constraint rules added at
 * the end apply whatever the boundary condition.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.StructuralElements
{
    using GarveNor.FluentValidation;
    using FluentValidation;
    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Shared;
    using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
    using ModelExchanger.AnalysisDataModel.StructuralElements;

    /// <inheritdoc />
    public sealed class StructuralPointSupportValidator : AnalysisObjectValidator<StructuralPointSupport>
    {
        /// <inheritdoc />
        public StructuralPointSupportValidator(IReferenceValidator<StructuralPointSupport> referenceValidator)
            : base(referenceValidator)
        {
            // Rejects any integer cast to the enum that matches no defined member, so the equality
            // checks below compare only against declared values.
            this.RuleFor(instance => instance.BoundaryCondition).IsInEnum();

            // The node is required only for in-node supports; for any other boundary condition a
            // null node is accepted.
            this.RuleFor(instance => instance.Node)
                .NotNull()
                .When(instance => instance.BoundaryCondition == StructuralPointSupportType.InNode);

            // Every rule registered inside this block runs only for supports placed on a beam.
            this.When(
                instance => instance.BoundaryCondition == StructuralPointSupportType.OnBeam,
                () =>
                    {
                        this.RuleFor(instance => instance.Member).NotNull();

                        // NotNull catches a missing value before the enum check, so an unset value
                        // reports as required rather than out of range.
                        this.RuleFor(instance => instance.CoordinateSystem).NotNull().IsInEnum();
                        this.RuleFor(instance => instance.Origin).NotNull().IsInEnum();
                        this.RuleFor(instance => instance.CoordinateDefinition).NotNull().IsInEnum();

                        this.When(
                            instance => instance.CoordinateDefinition == CoordinateDefinition.Relative,
                            () =>
                                {
                                    // The relative position is a fraction of the member in [0, 1];
                                    // for example 0.5 passes and 1.2 fails the upper bound, and
                                    // both bounds report the same 0–1 range message.
                                    this.RuleFor(instance => instance.RelativePositionX)
                                        .NotNull()
                                        .WithRequiredWhenMessage("'CoordinateDefinition' is 'Relative'")
                                        .GreaterThanOrEqualTo(0.0)
                                        .WithShouldBeInRangeMessage(0.0, 1.0)
                                        .LessThanOrEqualTo(1.0)
                                        .WithShouldBeInRangeMessage(0.0, 1.0);

                                    // Allowing only one of the two positions keeps the placement
                                    // unambiguous.
                                    this.RuleFor(instance => instance.AbsolutePositionX)
                                        .Null()
                                        .WithMessage("AbsolutePositionX must be NULL when CoordinateDefinition is Relative");
                                });

                        this.When(
                            instance => instance.CoordinateDefinition == CoordinateDefinition.Absolute,
                            () =>
                                {
                                    // No range is enforced on the absolute position, only its
                                    // presence.
                                    this.RuleFor(instance => instance.AbsolutePositionX)
                                        .NotNull()
                                        .WithRequiredWhenMessage("'CoordinateDefinition' is 'Absolute'");

                                    this.RuleFor(instance => instance.RelativePositionX)
                                        .Null()
                                        .WithMessage("RelativePositionX must be NULL when CoordinateDefinition is Absolute");
                                });
                    });

            // Registered outside the conditional blocks, so these rules run for every boundary
            // condition.
            this.AddConstraintValidationRules<StructuralPointSupport, UnitsNet.ForcePerLength?, UnitsNet.RotationalStiffness?>();
        }
    }
}
