/*
 * Declares FluentValidation rules for free surface loads: per-property checks on the load case,
 * curves, type and enum fields, a conditional pair of validity-bound checks, and one custom rule
 * on the load definition. The custom rule first gathers the distinct nodes of all curves. Then, by
 * the definition's concrete type, it requires the value points that type needs and checks that
 * each point's location is one of those nodes. The injected reference validator is handed to the
 * base class.
 */
namespace
    ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using GarveNor;
    using FluentValidation;
    using FluentValidation.Results;
    using JetBrains.Annotations;
    using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
    using ModelExchanger.AnalysisDataModel.Loads;
    using ModelExchanger.AnalysisDataModel.Subtypes;
    using ModelExchanger.AnalysisDataModel.Subtypes.Load;

    /// <summary>
    /// Validation rules for <see cref="StructuralSurfaceActionFree"/>
    /// </summary>
    public sealed class StructuralSurfaceActionFreeValidator : AnalysisObjectValidator<StructuralSurfaceActionFree>
    {
        /// <inheritdoc />
        public StructuralSurfaceActionFreeValidator([NotNull] IReferenceValidator<StructuralSurfaceActionFree> referenceValidator) : base(referenceValidator)
        {
            // Each RuleFor registers a separate rule, so a failure here does not stop the later
            // property checks.
            this.RuleFor(instance => instance.LoadCase)
                .NotNull();

            // Curves are also read by the load definition rule below, which needs their nodes and
            // reports its own failure when they are null.
            this.RuleFor(instance => instance.Curves)
                .IsValidEdges();

            // IsInEnum rejects values cast from integers outside the enum's defined members, such
            // as a raw 99.
            this.RuleFor(instance => instance.CoordinateSystem)
                .IsInEnum();

            this.RuleFor(instance => instance.Direction)
                .IsInEnum();

            this.RuleFor(instance => instance.Location)
                .IsInEnum();

            this.RuleFor(instance => instance.Type)
                .NotNull();

            this.RuleFor(instance => instance.Validity)
                .IsInEnum();

            this.RuleFor(instance => instance.LocalZDirection)
                .IsInEnum();

            // ValidityFrom and ValidityTo are required only when Validity is FromTo; for any other
            // validity either may be null.
            this.When(instance => instance.Validity == Enums.Validity.FromTo, () =>
            {
                this.RuleFor(instance => instance.ValidityFrom)
                    .NotNull();

                this.RuleFor(instance => instance.ValidityTo)
                    .NotNull();
            });

            // Custom is used so one rule can add several failures, each under its own property
            // path rather than the rule's property.
            this.RuleFor(instance => instance.LoadDefinition).Custom((definition, ctx) =>
            {
                var instance = ctx.InstanceToValidate;

                // Without curves there are no coordinates to compare against, so the rule reports
                // the missing curves and stops; in this case a null LoadDefinition is not
                // reported.
                if (instance.Curves == null)
                {
                    ctx.AddFailure(new ValidationFailure("Curves", StructuralSurfaceActionFreeValidator.ComposeRequiredWhenMessage(nameof(instance.Curves), "attempting to validate the 'LoadDefinition'"))
                    {
                        // These error codes match those of FluentValidation's built-in NotNull and
                        // Must validators, so these failures read like the declarative rules
                        // above.
                        ErrorCode = "NotNullValidator"
                    });
                    return;
                }

                // Flattens the nodes of every curve and drops repeats by the node type's equality;
                // for example, curves A–B and B–C give A, B and C.
                var coordinates = instance.Curves.SelectMany(x => x.Nodes).Distinct().ToArray();

                if (definition == null)
                {
                    ctx.AddFailure(new ValidationFailure(ctx.PropertyName, "'Load Definition' is required")
                    {
                        ErrorCode = "NotNullValidator"
                    });
                    return;
                }

                // A uniform definition has no located values, so it needs no coordinate check.
                if (definition is StructuralSurfaceActionFreeLoadUniform)
                {
                    return;
                }

                // Both values are checked even when the first fails, so this branch can add up to
                // two failures, one per value.
                if (definition is StructuralSurfaceActionFreeLoadOneDirection oneDirection)
                {
                    if (oneDirection.ValueFirst == null)
                    {
                        // The message text interpolates the definition's Distribution, read again
                        // through the instance.
                        ctx.AddFailure(new ValidationFailure("LoadDefinition.ValueFirst", StructuralSurfaceActionFreeValidator.ComposeRequiredWhenMessage(
                                "Load Definition. Value First", $"'{nameof(instance.LoadDefinition.Distribution)}' is '{instance.LoadDefinition.Distribution}'"))
                        {
                            ErrorCode = "NotNullValidator"
                        });
                    }
                    else if (!coordinates.Contains(oneDirection.ValueFirst.Location))
                    {
                        ctx.AddFailure(new ValidationFailure("LoadDefinition.ValueFirst.Location", "'Load Definition. Value First. Location' must be present in the list of coordinates used to define the free load")
                        {
                            ErrorCode = "PredicateValidator"
                        });
                    }

                    if (oneDirection.ValueSecond == null)
                    {
                        ctx.AddFailure(new ValidationFailure("LoadDefinition.ValueSecond", StructuralSurfaceActionFreeValidator.ComposeRequiredWhenMessage(
                                "Load Definition. Value Second", $"'{nameof(instance.LoadDefinition.Distribution)}' is '{instance.LoadDefinition.Distribution}'"))
                        {
                            ErrorCode = "NotNullValidator"
                        });
                        return;
                    }
                    else if (!coordinates.Contains(oneDirection.ValueSecond.Location))
                    {
                        ctx.AddFailure(new ValidationFailure("LoadDefinition.ValueSecond.Location", "'Load Definition. Value Second. Location' must be present in the list of coordinates used to define the free load.")
                        {
                            ErrorCode = "PredicateValidator"
                        });
                    }

                    return;
                }

                // Here a missing ValueFirst stops the rule at once, so ValueSecond and ValueThird
                // are then not checked. A definition of any type other than the three tested here
                // adds no failure.
                if (definition is StructuralSurfaceActionFreeLoadTwoDirections twoDirections)
                {
                    if (twoDirections.ValueFirst == null)
                    {
                        ctx.AddFailure(new ValidationFailure("LoadDefinition.ValueFirst", StructuralSurfaceActionFreeValidator.ComposeRequiredWhenMessage(
                                "Load Definition. Value First", $"'{nameof(instance.LoadDefinition.Distribution)}' is '{instance.LoadDefinition.Distribution}'"))
                        {
                            ErrorCode = "NotNullValidator"
                        });
                        return;
                    }
                    else if (!coordinates.Contains(twoDirections.ValueFirst.Location))
                    {
                        ctx.AddFailure(new ValidationFailure("LoadDefinition.ValueFirst.Location", "'Load Definition. Value First. Location' must be present in the list of coordinates used to define the free load.")
                        {
                            ErrorCode = "PredicateValidator"
                        });
                    }

                    // When ValueFirst is present, ValueSecond is checked whether or not
                    // ValueFirst's location matched.
                    if (twoDirections.ValueSecond == null)
                    {
                        ctx.AddFailure(new ValidationFailure("LoadDefinition.ValueSecond", StructuralSurfaceActionFreeValidator.ComposeRequiredWhenMessage(
                            "Load Definition. Value Second", $"'{nameof(instance.LoadDefinition.Distribution)}' is '{instance.LoadDefinition.Distribution}'"))
                        {
                            ErrorCode = "NotNullValidator"
                        });
                    }
                    else if (!coordinates.Contains(twoDirections.ValueSecond.Location))
                    {
                        ctx.AddFailure(new ValidationFailure("LoadDefinition.ValueSecond.Location", "'Load Definition. Value Second. Location' must be present in the list of coordinates used to define the free load.")
                        {
                            ErrorCode = "PredicateValidator"
                        });
                    }

                    // ValueThird follows the same rule: it must be present, and its location must
                    // be one of the curve nodes.
                    if (twoDirections.ValueThird == null)
                    {
                        ctx.AddFailure(new ValidationFailure("LoadDefinition.ValueThird", StructuralSurfaceActionFreeValidator.ComposeRequiredWhenMessage(
                            "Load Definition. Value Third", $"'{nameof(instance.LoadDefinition.Distribution)}' is '{instance.LoadDefinition.Distribution}'"))
                        {
                            ErrorCode = "NotNullValidator"
                        });
                        return;
                    }
                    else if (!coordinates.Contains(twoDirections.ValueThird.Location))
                    {
                        ctx.AddFailure(new ValidationFailure("LoadDefinition.ValueThird.Location", "'Load Definition. Value Third. Location' must be present in the list of coordinates used to define the free load.")
                        {
                            ErrorCode = "PredicateValidator"
                        });
                    }
                }
            });
        }
    }
}
