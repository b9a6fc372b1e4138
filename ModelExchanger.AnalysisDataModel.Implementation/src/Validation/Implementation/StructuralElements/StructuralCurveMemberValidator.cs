/*
 * Defines FluentValidation rules for a structural curve member on top of the rules and reference
 * validator of the shared analysis-object base. All rules are registered once in the constructor.
 * Rules that read inside LCSAdjustment are nested in When blocks so they only run once it is
 * non-null. A custom rule rejects X, Y and Z offsets that are all zero for coordinate system types
 * other than Default, PointY and PointZ.
 */
using System.Collections.Generic;
using FluentValidation;
using FluentValidation.Results;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.StructuralElements;


namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.StructuralElements
{
    public sealed class StructuralCurveMemberValidator : AnalysisObjectValidator<StructuralCurveMember>
    {
        public StructuralCurveMemberValidator(IReferenceValidator<StructuralCurveMember> referenceValidator)
            : base(referenceValidator)
        {
            this.RuleFor(instance => instance.CrossSection).NotNull();
            this.RuleFor(instance => instance.Curves)
                .NotNull();
            // Guarded by a null check so a null Curves list reports only the NotNull failure
            // above, not an extra exception or count failure.
            this.RuleFor(instance => instance.Curves)
                .Must(x => x.Count >= 1)
                .When(instance => instance.Curves != null)
                .WithMessage("At least 1 curve needs to be provided");

            this.RuleFor(instance => instance.LCSAdjustment)
                .NotNull();

            // Every nested rule dereferences LCSAdjustment, so this guard keeps a null value from
            // throwing during validation.
            this.When(instance => instance.LCSAdjustment != null, () =>
            {
                this.RuleFor(instance => instance.LCSAdjustment.LCS)
                    .IsInEnum();

                // For any non-Default coordinate system type, each of X, Y and Z must be supplied.
                this.RuleFor(instance => instance.LCSAdjustment.X)
                    .NotNull()
                    .When(instance => instance.LCSAdjustment.LCS != CurveLCSType.Default);

                this.RuleFor(instance => instance.LCSAdjustment.Y)
                    .NotNull()
                    .When(instance => instance.LCSAdjustment.LCS != CurveLCSType.Default);

                this.RuleFor(instance => instance.LCSAdjustment.Z)
                    .NotNull()
                    .When(instance => instance.LCSAdjustment.LCS != CurveLCSType.Default);

                // Both this condition and the outer null guard must hold before the all-zero check
                // below is registered to run.
                this.When(instance =>
                {
                    return instance.LCSAdjustment.LCS != CurveLCSType.Default
                           && instance.LCSAdjustment.LCS != CurveLCSType.PointY
                           && instance.LCSAdjustment.LCS != CurveLCSType.PointZ;
                },
                    () =>
                    {
                        this.RuleFor(instance => instance.LCSAdjustment)
                            .Custom((lcsAdjustment, context) =>
                            {
                                // Each component counts as zero when within an absolute tolerance
                                // of 1e-05. For example, X = 0, Y = 0.000001 and Z = 0 adds a
                                // failure, while X = 0.001 does not. A missing component also
                                // skips the failure here, since that case is reported by the
                                // NotNull rules.
                                if (lcsAdjustment.X.HasValue
                                    && lcsAdjustment.X.Value.Equals(UnitsNet.Length.Zero,
                                        1e-05, UnitsNet.ComparisonType.Absolute)
                                    && lcsAdjustment.Y.HasValue
                                    && lcsAdjustment.Y.Value.Equals(UnitsNet.Length.Zero,
                                        1e-05, UnitsNet.ComparisonType.Absolute)
                                    && lcsAdjustment.Z.HasValue
                                    && lcsAdjustment.Z.Value.Equals(UnitsNet.Length.Zero,
                                        1e-05, UnitsNet.ComparisonType.Absolute))
                                {
                                    // Built by hand so it carries the property name, the error
                                    // code and an empty placeholder dictionary.
                                    ValidationFailure failure = new ValidationFailure(
                                        "LCSAdjustment",
                                        "When LCS type is not 'Standard' or 'PointY' or 'PointZ' then X, Y and Z can not all be 0")
                                    {
                                        ErrorCode = "GreaterThanValidator", FormattedMessagePlaceholderValues = new Dictionary<string, object>()
                                    };
                                    context.AddFailure(failure);
                                }
                            });
                    });
            });

            // These rules run regardless of the LCSAdjustment branches.
            this.RuleFor(instance => instance.Type).NotNull();
            this.RuleFor(instance => instance.Behaviour).IsInEnum();
            this.RuleFor(instance => instance.SystemLine).IsInEnum();
        }
    }
}
