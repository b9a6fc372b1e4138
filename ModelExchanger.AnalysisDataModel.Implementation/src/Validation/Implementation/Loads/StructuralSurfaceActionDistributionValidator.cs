/*
 * Validates a structural surface action distribution with FluentValidation rules that the
 * constructor registers, while the base class receives the reference validator. Enum fields are
 * range-checked, edges must be valid and non-empty, and the LCS adjustment must exist. Its nested
 * rules only run once it is present.
 */
using System.Collections.Generic;
using FluentValidation;
using FluentValidation.Results;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Shared.Models.Extensions.UnitsNet;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{
    public sealed class StructuralSurfaceActionDistributionValidator :
        AnalysisObjectValidator<StructuralSurfaceActionDistribution>
    {
        public StructuralSurfaceActionDistributionValidator(
            IReferenceValidator<StructuralSurfaceActionDistribution> referenceValidator) :
            base(referenceValidator)
        {
            RuleFor(instance => instance.Type)
                .IsInEnum();
            // The edge check and the non-empty check are separate rules, so a bad edge collection
            // can report failures from both.
            RuleFor(instance => instance.Edges)
                .IsValidEdges();
            RuleFor(instance => instance.Edges)
                .NotEmpty();

            RuleFor(instance => instance.DistributionTo)
                .IsInEnum();

            // A null adjustment is reported here. The When block below skips the nested rules in
            // that case, so they never read members of a null object.
            RuleFor(instance => instance.LCSAdjustment)
                .NotNull();

            When(instance => instance.LCSAdjustment != null, () =>
            {
                RuleFor(instance => instance.LCSAdjustment.LCS)
                    .IsInEnum();
                RuleFor(instance => instance.LCSAdjustment.X)
                    .NotNull();
                RuleFor(instance => instance.LCSAdjustment.Y)
                    .NotNull();
                RuleFor(instance => instance.LCSAdjustment.Z)
                    .NotNull();
                // The range is inclusive on both ends, from -360 to 360 degrees. Each WithMessage
                // replaces the message of the comparison just before it.
                RuleFor(instance => instance.LCSAdjustment.Rotation)
                    .LessThanOrEqualTo(Angle.FromDegrees(360))
                    .WithMessage("The rotation of the LCS should be less than or equal to 360 degrees")
                    .GreaterThanOrEqualTo(Angle.FromDegrees(-360))
                    .WithMessage("The rotation of the LCS should be greater than or equal to -360 degrees");

                RuleFor(instance => instance.LCSAdjustment)
                    .Custom((lcsAdjustment, context) =>
                    {
                        // The check fails only when X, Y and Z all equal Length.Zero. For example,
                        // 0, 0, 0 fails, while 0, 0, 1 passes.
                        if (lcsAdjustment.X.UnitsNetEquals(Length.Zero) && lcsAdjustment.Y.UnitsNetEquals(Length.Zero) &&
                            lcsAdjustment.Z.UnitsNetEquals(Length.Zero))
                        {
                            // This failure reuses the greater-than error code with an empty
                            // placeholder set, so consumers see it like a greater-than failure on
                            // LCSAdjustment.
                            context.AddFailure(
                                new ValidationFailure("LCSAdjustment", "LCS adjustment X, Y and Z can not all be 0", null)
                                {
                                    ErrorCode = "GreaterThanValidator", FormattedMessagePlaceholderValues = new Dictionary<string, object>(0)
                                });
                        }
                    });
            });
        }
    }
}
