/*
 * Validates surface loads. A load case and type must be present, and the direction, coordinate
 * system and location must be defined enum values. The action must target exactly one of a 2D
 * member, a 2D member region or a 2D member distribution.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{
    using FluentValidation;
    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
    using ModelExchanger.AnalysisDataModel.Loads;
    using System.Linq;

    public sealed class StructuralSurfaceActionValidator : AnalysisObjectValidator<StructuralSurfaceAction>
    {
        public StructuralSurfaceActionValidator(IReferenceValidator<StructuralSurfaceAction> referenceValidator) : base(referenceValidator)
        {
            RuleFor(instance => instance.LoadCase).NotNull();
            RuleFor(instance => instance.Direction).IsInEnum();
            RuleFor(instance => instance.Type).NotNull();
            RuleFor(instance => instance.CoordinateSystem).IsInEnum();
            RuleFor(instance => instance.Location).IsInEnum();
            // The rule checks the whole instance so that all three references are seen together.
            // The number of set references must equal one. For example, setting both member and
            // region gives 2 and fails, and setting none gives 0 and also fails.
            RuleFor(instance => instance)
                .Must(instance =>
                {
                    bool isMemberOnly = (instance.Member2DReference != null);
                    bool isMemberRegionOnly = (instance.Member2DRegionReference != null);
                    bool isDistributionOnly = (instance.Member2DDistributionReference != null);

                    return new[] { isMemberOnly, isMemberRegionOnly, isDistributionOnly }.Count(x => x) == 1;
                })
                .WithMessage("A surface action must be applied on either a 2D member, 2D member region or included in a 2D member distribution");
        }
    }
}
