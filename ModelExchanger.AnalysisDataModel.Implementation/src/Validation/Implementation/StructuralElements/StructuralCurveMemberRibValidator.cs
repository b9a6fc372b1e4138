/*
 * Declares FluentValidation rules for a curve-member rib: required references, at least one curve,
 * defined enum values, and two mutually exclusive groups of width properties chosen by
 * EffectiveWidth. All rules are registered once in the constructor and run when the validator is
 * invoked; the reference validator is only handed on to the base class.
 */
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.StructuralElements
{
    public sealed class StructuralCurveMemberRibValidator : AnalysisObjectValidator<StructuralCurveMemberRib>
    {
        public StructuralCurveMemberRibValidator(IReferenceValidator<StructuralCurveMemberRib> referenceValidator)
            : base(referenceValidator)
        {
            RuleFor(instance => instance.CrossSection).NotNull();
            RuleFor(instance => instance.Member2D).NotNull();
            RuleFor(instance => instance.Curves).NotNull();
            // The When guard keeps Count from being read on a null list, so a null Curves reports
            // only the NotNull failure above; an empty list fails with the custom message.
            RuleFor(instance => instance.Curves).Must((curves) => { return curves.Count > 0; }).When(instance => instance.Curves != null).WithMessage("At least 1 curve must be provided");


            RuleFor(instance => instance.Alignment).IsInEnum();
            RuleFor(instance => instance.TypeOfConnection).IsInEnum();
            RuleFor(instance => instance.Position).IsInEnum();
            RuleFor(instance => instance.EffectiveWidth).IsInEnum();
            // With NumberOfThickness the four plain width values are required and their Length
            // counterparts must be absent, e.g. WidthLeftForCheck = 2 together with a set
            // WidthLeftForCheckLength fails the Null rule.
            When(instance => instance.EffectiveWidth == Enums.RibWidth.NumberOfThickness, () =>
            {
                RuleFor(instance => instance.WidthLeftForCheck).NotNull();
                RuleFor(instance => instance.WidthRightForCheck).NotNull();
                RuleFor(instance => instance.WidthLeftForForces).NotNull();
                RuleFor(instance => instance.WidthRightForForces).NotNull();

                RuleFor(instance => instance.WidthLeftForCheckLength).Null();
                RuleFor(instance => instance.WidthRightForCheckLength).Null();
                RuleFor(instance => instance.WidthLeftForForcesLength).Null();
                RuleFor(instance => instance.WidthRightForForcesLength).Null();
            });

            // Mirrors the block above with the groups swapped. Any other EffectiveWidth value,
            // including an undefined one already rejected by IsInEnum, enters neither block, so no
            // width property is checked.
            When(instance => instance.EffectiveWidth == Enums.RibWidth.Width, () =>
            {
                RuleFor(instance => instance.WidthLeftForCheckLength).NotNull();
                RuleFor(instance => instance.WidthRightForCheckLength).NotNull();
                RuleFor(instance => instance.WidthLeftForForcesLength).NotNull();
                RuleFor(instance => instance.WidthRightForForcesLength).NotNull();

                RuleFor(instance => instance.WidthLeftForCheck).Null();
                RuleFor(instance => instance.WidthRightForCheck).Null();
                RuleFor(instance => instance.WidthLeftForForces).Null();
                RuleFor(instance => instance.WidthRightForForces).Null();

            }); 
            
            RuleFor(instance => instance.Behaviour).IsInEnum();


        }
    }
}
