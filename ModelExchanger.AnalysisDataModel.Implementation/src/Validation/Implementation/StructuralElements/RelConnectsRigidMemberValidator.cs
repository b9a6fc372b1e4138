/*
 * Checks that a RelConnectsRigidMember links its parts in one of a few allowed shapes. The allowed
 * shapes are a node to a beam or to a surface edge, a beam to a surface edge, two distinct beams,
 * or two distinct surfaces each joined through one edge. The constructor registers every rule once
 * with FluentValidation, and nested When blocks decide which slots must be filled or left empty
 * for the shape at hand. Rules that hold for every shape then check edge indices, that an internal
 * edge belongs to the surface in its own slot, and the shared constraint properties. The blocks
 * overlap, so one bad instance can yield several failures, sometimes on the same property.
 */
using FluentValidation;
using FluentValidation.Results;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.StructuralElements;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Shared;
using ModelExchanger.Shared.Models.Infrastructure;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.StructuralElements
{
    /// <summary>
    /// Only structural shape rules are defined here; the reference validator is passed unchanged to
    /// AnalysisObjectValidator.
    /// </summary>
    public sealed class RelConnectsRigidMemberValidator : AnalysisObjectValidator<RelConnectsRigidMember>
    {
        public RelConnectsRigidMemberValidator(IReferenceValidator<RelConnectsRigidMember> referenceValidator)
            : base(referenceValidator)
        {
            // When all five anchor slots are empty, each NotNull below fails, so an unconnected
            // instance gets five failures, one per slot, rather than a single message.
            When(instance =>
                            instance.Node == null && instance.Member2DFirst == null && instance.Member2DSecond == null &&
                            instance.Member1DFirst == null && instance.Member1DSecond == null,
                () =>
                {
                    RuleFor(instance => instance.Node)
                        .NotNull();

                    RuleFor(instance => instance.Member2DFirst)
                        .NotNull();

                    RuleFor(instance => instance.Member2DSecond)
                        .NotNull();

                    RuleFor(instance => instance.Member1DFirst)
                        .NotNull();

                    RuleFor(instance => instance.Member1DSecond)
                        .NotNull();
                }
            );

            // With a node there is exactly one other side, held in the first slots; the inner
            // blocks choose between a surface and a beam for it.
            When(instance => instance.Node != null,
                () =>
                {
                    // Node and surface: Member2DFirst is required and exactly one of EdgeFirst and
                    // InternalEdgeFirst must be set.
                    When(instance => instance.Member1DFirst == null,
                        () =>
                        {
                            RuleFor(x => x.Member2DFirst)
                                .NotNull();

                            // These two NotNull rules together demand at least one edge; if both
                            // edges are null, both rules fail and two failures are reported.
                            RuleFor(instance => instance.EdgeFirst)
                                .NotNull()
                                .When(instance => instance.InternalEdgeFirst == null);
                            RuleFor(instance => instance.InternalEdgeFirst)
                                .NotNull()
                                .When(instance => instance.EdgeFirst == null);
                            // These two Null rules forbid setting both edges; if both are set,
                            // each rule fails, again giving two failures.
                            RuleFor(instance => instance.EdgeFirst)
                                .Null()
                                .When(instance => instance.InternalEdgeFirst != null);
                            RuleFor(instance => instance.InternalEdgeFirst)
                                .Null()
                                .When(instance => instance.EdgeFirst != null);
                        });

                    // A node with no surface must have a beam, so a node alone is rejected. When
                    // both Member1DFirst and Member2DFirst are set, neither inner block here runs.
                    When(instance => instance.Member2DFirst == null,
                        () =>
                        {
                            RuleFor(instance => instance.Member1DFirst)
                                .NotNull();
                        });

                    // Whatever the first side is, every second-slot property must stay empty next
                    // to a node.
                    RuleFor(instance => instance.Member2DSecond)
                        .Null();
                    RuleFor(instance => instance.EdgeSecond)
                        .Null();
                    RuleFor(instance => instance.InternalEdgeSecond)
                        .Null();
                    RuleFor(instance => instance.Member1DSecond)
                        .Null();
                });

            // A single beam can never have a second surface or second-slot edges; its partner is
            // fixed by the two inner blocks.
            When(instance => instance.Member1DFirst != null && instance.Member1DSecond == null,
                () =>
                {
                    RuleFor(instance => instance.Member2DSecond)
                        .Null();
                    RuleFor(instance => instance.EdgeSecond)
                        .Null();
                    RuleFor(instance => instance.InternalEdgeSecond)
                        .Null();

                    // A beam without a node must attach to a surface through exactly one edge,
                    // with the same edge rules as the node case. Example: with only Member1DFirst
                    // set, this block reports Member2DFirst, EdgeFirst and InternalEdgeFirst, and
                    // the next block adds Node.
                    When(instance => instance.Node == null,
                        () =>
                        {
                            RuleFor(instance => instance.Member2DFirst)
                                .NotNull();

                            RuleFor(instance => instance.EdgeFirst)
                                .NotNull()
                                .When(instance => instance.InternalEdgeFirst == null);
                            RuleFor(instance => instance.InternalEdgeFirst)
                                .NotNull()
                                .When(instance => instance.EdgeFirst == null);
                            RuleFor(instance => instance.EdgeFirst)
                                .Null()
                                .When(instance => instance.InternalEdgeFirst != null);
                            RuleFor(instance => instance.InternalEdgeFirst)
                                .Null()
                                .When(instance => instance.EdgeFirst != null);
                        });

                    // A beam without a surface needs the node, and with no surface the surface
                    // edges must be empty.
                    When(instance => instance.Member2DFirst == null,
                        () =>
                        {
                            RuleFor(instance => instance.Node)
                                .NotNull();
                            RuleFor(instance => instance.EdgeFirst)
                                .Null();
                            RuleFor(instance => instance.InternalEdgeFirst)
                                .Null();
                        });
                });

            // Two beams must be different objects, and every other slot must be empty, so no node,
            // surface or edge can ride along.
            When(instance => instance.Member1DFirst != null && instance.Member1DSecond != null,
                () =>
                {
                    RuleFor(instance => instance)
                        .Custom((instance, ctx) =>
                        {
                            // A Custom rule on the whole instance sees both beams at once and
                            // files the failure under Member1DSecond by name.
                            if (EquatableHelp.CheckObjectReference(instance.Member1DFirst, instance.Member1DSecond))
                                ctx.AddFailure(new ValidationFailure(nameof(instance.Member1DSecond), "You cannot reference the same beam twice.")
                                    { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });
                        });

                    RuleFor(instance => instance.Node)
                        .Null();
                    RuleFor(instance => instance.Member2DFirst)
                        .Null();
                    RuleFor(instance => instance.Member2DSecond)
                        .Null();
                    RuleFor(instance => instance.EdgeFirst)
                        .Null();
                    RuleFor(instance => instance.EdgeSecond)
                        .Null();
                    RuleFor(instance => instance.InternalEdgeFirst)
                        .Null();
                    RuleFor(instance => instance.InternalEdgeSecond)
                        .Null();
                });

            // A second beam is only allowed together with a first beam.
            RuleFor(instance => instance.Member1DFirst)
                .NotNull()
                .When(instance => instance.Member1DSecond != null);

            // Two surfaces must differ, and each side must use exactly one of its plain or
            // internal edge. The four blocks after the all-empty case state this from the view of
            // whichever edge is set.
            When(instance => instance.Member2DFirst != null && instance.Member2DSecond != null,
                () =>
                {
                    RuleFor(instance => instance)
                        .Custom((instance, ctx) =>
                        {
                            if (EquatableHelp.CheckObjectReference(instance.Member2DFirst, instance.Member2DSecond))
                                ctx.AddFailure(new ValidationFailure(nameof(instance.Member2DSecond),
                                        "You cannot reference the same surface twice.")
                                    { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });
                        });

                    // With no edge on either side, all four NotNull rules fail together.
                    When(instance => instance.EdgeFirst == null && instance.EdgeSecond == null
                        && instance.InternalEdgeFirst == null && instance.InternalEdgeSecond == null,
                        () =>
                        {
                            RuleFor(instance => instance.EdgeFirst)
                                .NotNull();

                            RuleFor(instance => instance.EdgeSecond)
                                .NotNull();

                            RuleFor(instance => instance.InternalEdgeFirst)
                                .NotNull();

                            RuleFor(instance => instance.InternalEdgeSecond)
                                .NotNull();
                        });

                    // Example: if EdgeFirst is set and both second edges are null,
                    // InternalEdgeSecond NotNull and EdgeSecond NotNull both fail, marking the
                    // second side as missing its edge.
                    When(instance => instance.EdgeFirst != null,
                        () =>
                        {
                            RuleFor(instance => instance.InternalEdgeFirst)
                                .Null();

                            // The paired Null and NotNull rules on the second side give an
                            // exclusive choice there, just as the first-side rules do.
                            RuleFor(instance => instance.InternalEdgeSecond)
                                .Null()
                                .When(instance => instance.EdgeSecond != null);
                            RuleFor(instance => instance.InternalEdgeSecond)
                                .NotNull()
                                .When(instance => instance.EdgeSecond == null);
                            RuleFor(instance => instance.EdgeSecond)
                                .Null()
                                .When(instance => instance.InternalEdgeSecond != null);
                            RuleFor(instance => instance.EdgeSecond)
                                .NotNull()
                                .When(instance => instance.InternalEdgeSecond == null);
                        });

                    // This mirrors the EdgeFirst block. When both plain edges are set, both blocks
                    // run, so a surplus internal edge can be reported twice.
                    When(instance => instance.EdgeSecond != null,
                        () =>
                        {
                            RuleFor(instance => instance.InternalEdgeSecond)
                                .Null();

                            RuleFor(instance => instance.InternalEdgeFirst)
                                .Null()
                                .When(instance => instance.EdgeFirst != null);
                            RuleFor(instance => instance.InternalEdgeFirst)
                                .NotNull()
                                .When(instance => instance.EdgeFirst == null);
                            RuleFor(instance => instance.EdgeFirst)
                                .Null()
                                .When(instance => instance.InternalEdgeFirst != null);
                            RuleFor(instance => instance.EdgeFirst)
                                .NotNull()
                                .When(instance => instance.InternalEdgeFirst == null);
                        });

                    // From the view of a set internal edge, the plain edge on the same side must
                    // be empty and the other side needs exactly one edge.
                    When(instance => instance.InternalEdgeFirst != null,
                        () =>
                        {
                            RuleFor(instance => instance.EdgeFirst)
                                .Null();

                            RuleFor(instance => instance.EdgeSecond)
                                .Null()
                                .When(instance => instance.InternalEdgeSecond != null);
                            RuleFor(instance => instance.EdgeSecond)
                                .NotNull()
                                .When(instance => instance.InternalEdgeSecond == null);
                            RuleFor(instance => instance.InternalEdgeSecond)
                                .Null()
                                .When(instance => instance.EdgeSecond != null);
                            RuleFor(instance => instance.InternalEdgeSecond)
                                .NotNull()
                                .When(instance => instance.EdgeSecond == null);
                        });

                    // This mirrors the InternalEdgeFirst block for the second side.
                    When(instance => instance.InternalEdgeSecond != null,
                        () =>
                        {
                            RuleFor(instance => instance.EdgeSecond)
                                .Null();

                            RuleFor(instance => instance.EdgeFirst)
                                .Null()
                                .When(instance => instance.InternalEdgeFirst != null);
                            RuleFor(instance => instance.EdgeFirst)
                                .NotNull()
                                .When(instance => instance.InternalEdgeFirst == null);
                            RuleFor(instance => instance.InternalEdgeFirst)
                                .Null()
                                .When(instance => instance.EdgeFirst != null);
                            RuleFor(instance => instance.InternalEdgeFirst)
                                .NotNull()
                                .When(instance => instance.EdgeFirst == null);
                        });

                    // Two internal edges must not be the same object; the failure is filed under
                    // InternalEdgeSecond.
                    When(instance => instance.InternalEdgeFirst != null && instance.InternalEdgeSecond != null,
                        () =>
                        {
                            RuleFor(instance => instance)
                                .Custom((instance, ctx) =>
                                {
                                    if (EquatableHelp.CheckObjectReference(instance.InternalEdgeFirst, instance.InternalEdgeSecond))
                                        ctx.AddFailure(new ValidationFailure(nameof(instance.InternalEdgeSecond),
                                                "You cannot reference the same internal edge twice")
                                            { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });
                                });
                        });
                });

            // Without a node or beams, surfaces must come in pairs: Member2DFirst alone fails on
            // Member2DSecond, and the other way round. When both surfaces are empty, neither rule
            // runs, and the all-empty block at the top reports instead.
            When(instance => instance.Node == null && instance.Member1DFirst == null && instance.Member1DSecond == null,
                () =>
                {
                    RuleFor(instance => instance.Member2DFirst)
                        .NotNull()
                        .When(instance => instance.Member2DSecond != null);
                    RuleFor(instance => instance.Member2DSecond)
                        .NotNull()
                        .When(instance => instance.Member2DFirst != null);
                });

            // This runs for every shape and applies the shared IsValidEdgeIndex property validator
            // to the edge value.
            RuleFor(instance => instance.EdgeFirst)
                .IsValidEdgeIndex();

            RuleFor(instance => instance.EdgeSecond)
                .IsValidEdgeIndex();

            // Each internal edge must belong to the surface in its own slot; the helper tells the
            // two slots apart by the property name the rule runs under.
            RuleFor(instance => instance.InternalEdgeFirst)
                .Custom((internalEdge, ctx) =>
                {
                    CheckInternalEdgeReferenceToSurface(internalEdge, ctx);
                });

            RuleFor(instance => instance.InternalEdgeSecond)
                .Custom((internalEdge, ctx) =>
                {
                    CheckInternalEdgeReferenceToSurface(internalEdge, ctx);
                });

            // Adds the shared constraint rules for this type, typed by the four UnitsNet quantity
            // types given.
            this.AddConstraintValidationRules<RelConnectsRigidMember, Pressure?, ForcePerLength?, RotationalStiffnessPerLength?, TorquePerLength?>();
        }

        /// <summary>
        /// Adds a failure when a non-null internal edge's Member2D is not the surface held in the
        /// same slot of the relation being validated.
        /// </summary>
        private void CheckInternalEdgeReferenceToSurface(StructuralCurveEdge internalEdge, ValidationContext<RelConnectsRigidMember> ctx)
        {
            // The relation is read from the context because a property rule's Custom callback
            // receives only the property value.
            var rel = ctx.InstanceToValidate;

            // A null edge is left to the presence rules in the constructor, so an empty slot never
            // fails here.
            if (internalEdge == null)
                return;

            // PropertyName picks the surface to compare: InternalEdgeFirst goes with
            // Member2DFirst, and InternalEdgeSecond goes with Member2DSecond. Example: an
            // InternalEdgeSecond whose Member2D is Member2DFirst fails, even though that surface
            // is part of the relation. If the name matches neither, nothing is reported.
            if ((ctx.PropertyName == nameof(RelConnectsRigidMember.InternalEdgeFirst) &&
                    !EquatableHelp.CheckObjectReference(internalEdge.Member2D, rel.Member2DFirst))
                ||
                (ctx.PropertyName == nameof(RelConnectsRigidMember.InternalEdgeSecond) &&
                    !EquatableHelp.CheckObjectReference(internalEdge.Member2D, rel.Member2DSecond)))
            {
                // The failure is filed under the current property name, so the result shows which
                // of the two internal edges is wrong.
                ctx.AddFailure(new ValidationFailure(ctx.PropertyName, "The internal edge does not reference the correct surface.") { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });
            }
        }
    }
}
