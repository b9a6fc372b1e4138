/*
 * Validates a point moment placed on a beam. It adds rules for the beam reference to the rules the
 * base moment validator already has. All of these rules sit inside a null guard on the reference.
 * The coordinate definition then decides which position fields are required: relative positions
 * must lie within 0 to 1, and absolute positions need only be present. Delta values are checked
 * only when the moment repeats more than once.
 */
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;
using FluentValidation;
using GarveNor.FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{
    public sealed class StructuralPointMomentOnBeamValidator : StructuralPointMomentValidator<PointStructuralReferenceOnBeam>
    {
        public StructuralPointMomentOnBeamValidator(IReferenceValidator<StructuralPointMoment<PointStructuralReferenceOnBeam>> referenceValidator) : base(referenceValidator)
        {
            // Without this guard, every nested rule below would dereference a null
            // StructuralReference. A missing reference is left to the rules registered elsewhere.
            When(instance => instance.StructuralReference != null, () =>
            {
                RuleFor(instance => instance.StructuralReference.CoordinateDefinition).IsInEnum();
                RuleFor(instance => instance.StructuralReference.Extent).IsInEnum();
                RuleFor(instance => instance.StructuralReference.Origin).IsInEnum();
                RuleFor(instance => instance.StructuralReference.ReferenceMember).NotNull();
                // A Repeat of 1 means one single moment; 0 or a negative count fails here.
                RuleFor(instance => instance.StructuralReference.Repeat).GreaterThanOrEqualTo(1);
                When(instance => instance.StructuralReference.CoordinateDefinition == CoordinateDefinition.Relative, () =>
                {
                    RuleFor(instance => instance.StructuralReference.RelativePositionX)
                        .NotNull()
                        .WithRequiredWhenMessage("'CoordinateDefinition' is 'Relative'");
                    // The 0 to 1 range is split into two rules that share one range message, so a
                    // value of 1.2 fails only this rule and a value of -0.1 fails only the next.
                    RuleFor(instance => instance.StructuralReference.RelativePositionX)
                        .LessThanOrEqualTo(1d)
                        .WithShouldBeInRangeMessage(0d, 1d);
                    RuleFor(instance => instance.StructuralReference.RelativePositionX)
                        .GreaterThanOrEqualTo(0d)
                        .WithShouldBeInRangeMessage(0d, 1d);

                    // The delta sets the spacing between repeated moments, so it is needed only
                    // when Repeat is above 1. With Repeat 3 it must be given and lie within 0 to
                    // 1.
                    When(instance => instance.StructuralReference.Repeat > 1, () =>
                    {
                        RuleFor(instance => instance.StructuralReference.RelativeDeltaX)
                            .NotNull()
                            .WithRequiredWhenMessage("'CoordinateDefinition' is 'Relative' and 'Repeat' is greater than 1");
                        RuleFor(instance => instance.StructuralReference.RelativeDeltaX)
                            .LessThanOrEqualTo(1d)
                            .WithShouldBeInRangeMessage(0d, 1d);
                        RuleFor(instance => instance.StructuralReference.RelativeDeltaX)
                            .GreaterThanOrEqualTo(0d)
                            .WithShouldBeInRangeMessage(0d, 1d);
                    });
                });

                When(instance => instance.StructuralReference.CoordinateDefinition == CoordinateDefinition.Absolute, () =>
                {
                    // Absolute positions get a presence check only, with no range bound.
                    RuleFor(instance => instance.StructuralReference.AbsolutePositionX)
                        .NotNull()
                        .WithRequiredWhenMessage("'CoordinateDefinition' is 'Absolute'");

                    // This inline When does the same job as the nested When block in the relative
                    // branch, limiting the rule to Repeat values above 1.
                    RuleFor(instance => instance.StructuralReference.AbsoluteDeltaX)
                        .NotNull()
                        .When(instance => instance.StructuralReference.Repeat > 1)
                        .WithRequiredWhenMessage("'CoordinateDefinition' is 'Absolute' and 'Repeat' is greater than 1");
                });
            });
        }
    }
}
