/*
 * Checks a thermal load on a curve member. The temperature variation decides which temperature
 * fields must be filled and which must be empty. The force action decides which of Member or
 * MemberRib is required and which must be null. The load case, origin and shared
 * coordinate-definition rules are checked for every instance. Each pair of When blocks tests
 * different values of one enum, so at most one block of each pair applies.
 */
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Shared;
using ModelExchanger.AnalysisDataModel.Implementation.Validation;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{
    public sealed class StructuralCurveActionThermalValidator : AnalysisObjectValidator<StructuralCurveActionThermal>
    {
        public StructuralCurveActionThermalValidator(IReferenceValidator<StructuralCurveActionThermal> referenceValidator)
          : base(referenceValidator)
        {
            RuleFor(instance => instance.ForceAction).IsInEnum<StructuralCurveActionThermal, CurveForceAction>(new[] { CurveForceAction.Beam, CurveForceAction.Rib });
            RuleFor(instance => instance.Variation).IsInEnum();
            // Constant variation takes a single DeltaT and no side temperatures. For example,
            // Variation Constant with DeltaT 10 and TempL 5 fails only on TempL. Linear is the
            // reverse: all four side temperatures are set and DeltaT is left empty.
            When(instance => instance.Variation == TemperatureVariation.Constant, () =>
            {
                RuleFor(instance => instance.DeltaT).NotNull();
                RuleFor(instance => instance.TempB).Null();
                RuleFor(instance => instance.TempT).Null();
                RuleFor(instance => instance.TempL).Null();
                RuleFor(instance => instance.TempR).Null();
            });
            When(instance => instance.Variation == TemperatureVariation.Linear, () =>
            {
                RuleFor(instance => instance.TempL).NotNull();
                RuleFor(instance => instance.TempR).NotNull();
                RuleFor(instance => instance.TempB).NotNull();
                RuleFor(instance => instance.TempT).NotNull();
                RuleFor(instance => instance.DeltaT).Null();
            });
            // A Beam action points at a member and a Rib action at a rib, never both. An action
            // with neither value gets no member rules from these blocks.
            When(instance => instance.ForceAction == CurveForceAction.Beam, () =>
            {
                RuleFor(instance => instance.Member).NotNull();
                RuleFor(instance => instance.MemberRib).Null();
            });
            When(instance => instance.ForceAction == CurveForceAction.Rib, () =>
            {
                RuleFor(instance => instance.MemberRib).NotNull();
                RuleFor(instance => instance.Member).Null();
            });

            RuleFor(instance => instance.LoadCase).NotNull();
            RuleFor(instance => instance.Origin).IsInEnum();
            // Adds the shared coordinate-definition rules to this same validator instance, so
            // their failures are reported together with the rules above.
            CoordinateDefinitionValidationRules.AddCoordinateDefinitionValidationRules(this);
        }
    }
}
