/*
 * Validates a free curve load with FluentValidation rules that the constructor registers once and
 * that then run against each StructuralCurveActionFree instance. Common rules require a load case,
 * at least one curve, a type and defined enum values, and they require both validity bounds when
 * Validity is FromTo. The remaining rules split on Direction. Non-vector loads must leave all six
 * direction-vector components null, while vector loads carry their magnitude in those components,
 * so Value1 must be zero and Value2 null. For trapezoidal vector loads, a whole-instance rule
 * calls the private parallelism check, which compares component ratios through AreEqual.
 */
using GarveNor.FluentValidation;
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Shared.Models.Extensions.UnitsNet;
using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{
    // ReSharper disable once UnusedMember.Global
    public sealed class StructuralCurveActionFreeValidator : AnalysisObjectValidator<StructuralCurveActionFree>
    {
        /// <summary>
        /// Every rule is added here, so the full rule set exists before any instance is validated;
        /// the reference validator is handed to the base class.
        /// </summary>
        public StructuralCurveActionFreeValidator(IReferenceValidator<StructuralCurveActionFree> referenceValidator)
            : base(referenceValidator)
        {
            RuleFor(instance => instance.LoadCase)
                .NotNull();

            RuleFor(instance => instance.Curves)
                .NotNull();

            // With CurrentValidator, the guard covers only this Must, so null Curves reports just
            // the NotNull error from the rule above instead of dereferencing Count.
            RuleFor(instance => instance.Curves)
                // ReSharper disable once StyleCop.SA1008
                .Must(curves => curves.Count > 0)
                .WithMessage("At least 1 curve needs to be provided")
                .When(instance => instance.Curves != null, ApplyConditionTo.CurrentValidator);

            RuleFor(instance => instance.Type)
                .NotNull();

            RuleFor(instance => instance.Direction)
                .IsInEnum();

            RuleFor(instance => instance.Distribution)
                .IsInEnum();

            RuleFor(instance => instance.Location)
                .IsInEnum();

            RuleFor(instance => instance.CoordinateSystem)
                .IsInEnum();

            RuleFor(instance => instance.Validity)
                .IsInEnum();

            // Only the NotNull is conditional, so for any Validity other than FromTo the bounds
            // may be null or set.
            RuleFor(instance => instance.ValidityFrom)
                // ReSharper disable once StyleCop.SA1008
                .NotNull()
                .WithRequiredWhenMessage("'Validity' is 'FromTo'")
                .When(instance => instance.Validity == Enums.Validity.FromTo, ApplyConditionTo.CurrentValidator);

            RuleFor(instance => instance.ValidityTo)
                // ReSharper disable once StyleCop.SA1008
                .NotNull()
                .WithRequiredWhenMessage("'Validity' is 'FromTo'")
                .When(instance => instance.Validity == Enums.Validity.FromTo, ApplyConditionTo.CurrentValidator);

            // This block and the next use opposite conditions on Direction, so exactly one of them
            // applies to a given instance.
            When(instance => instance.Direction != Enums.ActionDirection.Vector, () =>
            {
                // Value2 is required only for non-Uniform distributions; for Uniform it is not
                // checked at all.
                RuleFor(instance => instance.Value2)
                    .NotNull()
                    .WithRequiredWhenMessage(
                        $"'{nameof(StructuralCurveActionFree.Distribution)}' is not '{Enums.CurveDistribution.Uniform}'")
                    .When(instance => instance.Distribution != Enums.CurveDistribution.Uniform,
                        ApplyConditionTo.CurrentValidator);
                RuleFor(instance => instance.DirectionVectorX)
                    .Null();

                RuleFor(instance => instance.DirectionVectorY)
                    .Null();

                RuleFor(instance => instance.DirectionVectorZ)
                    .Null();

                RuleFor(instance => instance.DirectionVectorX2)
                    .Null();

                RuleFor(instance => instance.DirectionVectorY2)
                    .Null();

                RuleFor(instance => instance.DirectionVectorZ2)
                    .Null();
            });

            When(instance => instance.Direction == Enums.ActionDirection.Vector, () =>
            {
                // Value1 is compared with == against ForcePerLength.Zero, so any non-zero amount
                // fails.
                RuleFor(instance => instance.Value1)
                    .Must(value => value == ForcePerLength.Zero)
                    .WithCannotHaveValueWhenMessage("Direction is set to 'Vector'. It should be zero");

                RuleFor(instance => instance.Value2)
                    .Null()
                    .WithCannotHaveValueWhenMessage("Direction is set to 'Vector'. It should be NULL");

                RuleFor(instance => instance.DirectionVectorX)
                    .NotNull();

                RuleFor(instance => instance.DirectionVectorY)
                    .NotNull();

                RuleFor(instance => instance.DirectionVectorZ)
                    .NotNull();

                // The second vector is required only for Trapezoidal distributions; for others X2,
                // Y2 and Z2 go unchecked in this block.
                RuleFor(instance => instance.DirectionVectorX2)
                    .NotNull()
                    .When(instance => instance.Distribution == Enums.CurveDistribution.Trapezoidal,
                        ApplyConditionTo.CurrentValidator);

                RuleFor(instance => instance.DirectionVectorY2)
                    .NotNull()
                    .When(instance => instance.Distribution == Enums.CurveDistribution.Trapezoidal,
                        ApplyConditionTo.CurrentValidator);

                RuleFor(instance => instance.DirectionVectorZ2)
                    .NotNull()
                    .When(instance => instance.Distribution == Enums.CurveDistribution.Trapezoidal,
                        ApplyConditionTo.CurrentValidator);

                // The rule targets the whole instance because the check needs all six components;
                // a missing second vector makes the helper return false, so this error appears
                // alongside the NotNull errors.
                RuleFor(instance => instance)
                    .Must(instance => AreDirectionVectorsParallel(instance.DirectionVectorX, instance.DirectionVectorY,
                        instance.DirectionVectorZ,
                        instance.DirectionVectorX2, instance.DirectionVectorY2, instance.DirectionVectorZ2))
                    .WithMessage("Both direction vectors must be parallel to each other")
                    .When(instance => instance.Distribution == Enums.CurveDistribution.Trapezoidal,
                        ApplyConditionTo.CurrentValidator);
            });
        }

        /// <summary>
        /// Looks for a factor k with first = k × second, taken from the first axis whose ratio in
        /// kN/m is not NaN, then checks the other two axes against k.
        /// </summary>
        private bool AreDirectionVectorsParallel(ForcePerLength? x1, ForcePerLength? y1, ForcePerLength? z1, ForcePerLength? x2,
            ForcePerLength? y2, ForcePerLength? z2)
        {
            if (!x2.HasValue ||
                !x1.HasValue ||
                !y2.HasValue ||
                !y1.HasValue ||
                !z2.HasValue ||
                !z1.HasValue)
            {
                return false;
            }

            // A ratio of 0/0 is NaN, so an axis where both components are zero cannot supply k and
            // the next axis is tried.
            var k = x1.Value.KilonewtonsPerMeter / x2.Value.KilonewtonsPerMeter;

            if (double.IsNaN(k))
            {
                k = y1.Value.KilonewtonsPerMeter / y2.Value.KilonewtonsPerMeter;
            }
            else
            {
                // Example: (2, 4, 6) against (1, 2, 3) gives k = 2, and 4 = 2·2 and 6 = 2·3 hold,
                // so the result is true.
                return AreEqual(k, y1, y2) && AreEqual(k, z1, z2);
            }

            // This point is reached only when the x ratio was NaN, so k here comes from the y
            // axis.
            if (double.IsNaN(k))
            {
                k = z1.Value.KilonewtonsPerMeter / z2.Value.KilonewtonsPerMeter;
            }
            else
            {
                // Example: (0, 2, 4) against (0, 1, 2) gives k = 2 from y; x passes since 0 = 2·0,
                // and z passes since 4 = 2·2.
                return AreEqual(k, x1, x2) && AreEqual(k, z1, z2);
            }

            // All three ratios are NaN, as when both vectors are zero, so no factor exists.
            if (double.IsNaN(k))
            {
                return false;
            }

            return AreEqual(k, y1, y2) && AreEqual(k, x1, x2);
        }

        /// <summary>
        /// Scales value2 by k and compares the product with value1 through the UnitsNetEquals
        /// extension; the caller has already ensured that both values are present.
        /// </summary>
        private bool AreEqual(double k, ForcePerLength? value1, ForcePerLength? value2)
        {
            return value1.UnitsNetEquals(k * value2);
        }
    }
}
