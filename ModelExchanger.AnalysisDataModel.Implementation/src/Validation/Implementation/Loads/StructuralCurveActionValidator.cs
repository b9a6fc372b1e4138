/*
 * Validates a curve load action on a curve reference by registering FluentValidation rules in the
 * constructor, on top of the base analysis object checks that use the injected reference
 * validator. Common rules require the load case and type and keep every enum within its defined
 * values. The remaining rules split on Direction. A non-vector action is given by magnitudes
 * alone. A vector action carries its force in direction vector components, and for a trapezoidal
 * distribution the start and end vectors must be parallel.
 */
using GarveNor.FluentValidation;
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Shared;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.Shared.Models.Extensions.UnitsNet;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{
    /// <summary>
    ///     Class to validate <see cref="StructuralCurveAction{TReference}" />.
    /// </summary>
    /// <typeparam name="TReference">Type of object the action is applied to</typeparam>
    public abstract class StructuralCurveActionValidator<TReference> : AnalysisObjectValidator<StructuralCurveAction<TReference>>
        where TReference : class, ICurveStructuralReference
    {
        /// <summary>
        /// Abstract, so a subclass fixes the reference type and supplies the reference validator;
        /// every rule is registered here at construction.
        /// </summary>
        protected StructuralCurveActionValidator(IReferenceValidator<StructuralCurveAction<TReference>> referenceValidator)
            : base(referenceValidator)
        {
            RuleFor(instance => instance.LoadCase).NotNull();
            RuleFor(instance => instance.Type).NotNull();
            RuleFor(instance => instance.Direction).IsInEnum();
            RuleFor(instance => instance.ForceAction).IsInEnum();
            RuleFor(instance => instance.Distribution).IsInEnum();
            RuleFor(instance => instance.CoordinateSystem).IsInEnum();
            RuleFor(instance => instance.Location).IsInEnum();
            RuleFor(instance => instance.Extent).IsInEnum();
            
            CoordinateDefinitionValidationRules.AddCoordinateDefinitionValidationRules(this);
            
            // The two When blocks have complementary conditions, so exactly one set of direction
            // rules applies to an instance.
            When(instance => instance.Direction != ActionDirection.Vector, () =>
            {
                // A uniform distribution may leave Value2 empty; any other distribution fails
                // without it.
                RuleFor(instance => instance.Value2)
                    .NotNull()
                    .WithRequiredWhenMessage("'Distribution' is not 'Uniform'")
                    .When(instance => instance.Distribution != CurveDistribution.Uniform);

                // Without a vector direction, every direction vector component must be absent,
                // including those of the second vector.
                RuleFor(instance => instance.DirectionVectorX).Null();
                RuleFor(instance => instance.DirectionVectorY).Null();
                RuleFor(instance => instance.DirectionVectorZ).Null();
                RuleFor(instance => instance.DirectionVectorX2).Null();
                RuleFor(instance => instance.DirectionVectorY2).Null();
                RuleFor(instance => instance.DirectionVectorZ2).Null();
            }); 
            
            When(instance => instance.Direction == ActionDirection.Vector, () =>
            {
                // With a vector direction the force is given by the ForcePerLength vector
                // components, so Value1 must be exactly zero and Value2 absent.
                RuleFor(instance => instance.Value1)
                    .Must(value => value == ForcePerLength.Zero)
                    .WithCannotHaveValueWhenMessage("Direction is set to 'Vector'. It should be zero");
                
                RuleFor(instance => instance.Value2)
                    .Null()
                    .WithCannotHaveValueWhenMessage("Direction is set to 'Vector'. It should be NULL");

                RuleFor(instance => instance.DirectionVectorX).NotNull();
                RuleFor(instance => instance.DirectionVectorY).NotNull();
                RuleFor(instance => instance.DirectionVectorZ).NotNull();
                // The second vector is required only for a trapezoidal distribution; for other
                // distributions it is neither required nor checked here.
                RuleFor(instance => instance.DirectionVectorX2).NotNull().When(instance => instance.Distribution == CurveDistribution.Trapezoidal);
                RuleFor(instance => instance.DirectionVectorY2).NotNull().When(instance => instance.Distribution == CurveDistribution.Trapezoidal);
                RuleFor(instance => instance.DirectionVectorZ2).NotNull().When(instance => instance.Distribution == CurveDistribution.Trapezoidal);

                // The rule targets the whole instance because it compares six properties; a
                // missing component makes this rule fail alongside the NotNull rules.
                RuleFor(instance => instance)
                    .Must(instance => AreDirectionVectorsParallel(instance.DirectionVectorX, instance.DirectionVectorY, instance.DirectionVectorZ, instance.DirectionVectorX2, instance.DirectionVectorY2, instance.DirectionVectorZ2))
                    .WithMessage("Both direction vectors must be parallel to each other")
                    .When(instance => instance.Distribution == CurveDistribution.Trapezoidal);
            });
        }

        /// <summary>
        /// Finds a scale k from the first axis whose ratio is defined, then checks the other two
        /// pairs against it. For example, (0,3,6) against (0,1,2) gives NaN on x, then k = 3 from
        /// y, and 0 = 3·0 and 6 = 3·2 hold, so the vectors are parallel.
        /// </summary>
        private bool AreDirectionVectorsParallel(ForcePerLength? x1, ForcePerLength? y1, ForcePerLength? z1, ForcePerLength? x2,
            ForcePerLength? y2, ForcePerLength? z2)
        {
            if(x2 == null || x1 == null || y2 == null || y1 == null || z2 == null || z1 == null)
                return false;

            // The ratio is NaN when both components are zero, so that axis gives no scale and the
            // next axis is tried.
            var k = x1.Value.KilonewtonsPerMeter / x2.Value.KilonewtonsPerMeter;
            if (double.IsNaN(k))
            {
                k = y1.Value.KilonewtonsPerMeter / y2.Value.KilonewtonsPerMeter;
            }
            else
            {
                return AreEqual(k, y1, y2) && AreEqual(k, z1, z2);
            }

            if (double.IsNaN(k))
            {
                k = z1.Value.KilonewtonsPerMeter / z2.Value.KilonewtonsPerMeter;
            }
            else
            {
                return AreEqual(k, x1, x2) && AreEqual(k, z1, z2);
            }

            // All three pairs are zero, so no scale exists and the vectors are reported as not
            // parallel.
            if (double.IsNaN(k))
                return false;

            return AreEqual(k, y1, y2) && AreEqual(k, x1, x2);
        }

        /// <summary>
        /// Compares value1 with value2 scaled by k using the UnitsNetEquals extension.
        /// </summary>
        private bool AreEqual(double k, ForcePerLength? value1, ForcePerLength? value2)
        {
            return value1.UnitsNetEquals(k * value2);
        }
    }
}
