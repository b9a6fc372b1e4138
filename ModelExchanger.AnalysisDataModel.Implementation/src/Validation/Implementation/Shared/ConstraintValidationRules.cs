/*
 * Registers FluentValidation rules on an AnalysisObjectValidator for the six constraint components
 * of an analysis object: TranslationX, TranslationY, TranslationZ, RotationX, RotationY and
 * RotationZ. Both overloads follow the same pattern for each component: the component must be
 * non-null, its Type must be in a set of allowed types looked up for the object type, and its
 * Stiffness must be non-null when that Type is in a set of types needing stiffness. The
 * five-parameter overload adds the same conditional non-null rule for Resistance. Only the
 * constraint generic parameters differ between them. Callers must supply all type arguments
 * explicitly, because only TAnalysisObject can be inferred from the validator.
 */
using System.Linq;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Interfaces;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Shared
{
    /// <summary>
    /// Class for common validation rules of analysis objects that have constraints.
    /// </summary>
    public static class ConstraintValidationRules
    {
        /// <summary>
        /// Add validation rules to an analysis object settable for validator.
        /// </summary>
        /// <typeparam name="TAnalysisObject">Type of the analysis object to add the validation rules to.</typeparam>
        /// <typeparam name="TTranslation">Type of the translational constraints to add the validation rules to.</typeparam>
        /// <typeparam name="TRotation">Type of the rotational constraints to add the validation rules to.</typeparam>
        /// <param name="validator">Validator for the validation.</param>
        public static void AddConstraintValidationRules<TAnalysisObject, TTranslation, TRotation>(this AnalysisObjectValidator<TAnalysisObject> validator)
            where TAnalysisObject : IAnalysisObject, IHasTranslationConstraints<TTranslation>, IHasRotationalConstraints<TRotation>
        {
            // The allowed set depends on TAnalysisObject, so different object types can accept
            // different translation constraint types. It is looked up once, when the rules are
            // registered, and the lambdas below capture it, so changes to the lookup's source
            // after registration are not seen by this validator.
            var allowedTranslationConstraintTypes = ConstraintExtensions.GetAllowedTranslationConstraintsForType<TAnalysisObject>();
            // Unlike the allowed set, this lookup takes no type argument, so every object type
            // shares the same rule for which translation types need a stiffness value.
            var constraintTypesThatRequireTranslationStiffness = ConstraintExtensions.GetTranslationConstraintTypesThatRequireStiffness();

            // This top-level rule reports a missing component. The nested rules below are skipped
            // in that case, so a null TranslationX yields only this one error.
            validator.RuleFor(instance => instance.TranslationX).NotNull();
            // The validator-level When applies its predicate to every rule declared inside the
            // lambda. Without it, reading instance.TranslationX.Type on a null component would
            // throw instead of producing a validation error.
            validator.When(
                instance => instance.TranslationX is not null,
                () =>
                {
                    // The null-forgiving operator only silences nullable-reference warnings. It
                    // adds no runtime check on the looked-up set.
                    validator.RuleFor(instance => instance.TranslationX.Type).IsInEnum(allowedTranslationConstraintTypes!);
                    // This inner When combines with the outer one, so the stiffness check runs
                    // only when the component exists and its Type is in the requiring set. For
                    // example, a non-null TranslationX whose Type is in that set but whose
                    // Stiffness is null gives exactly one error, on TranslationX.Stiffness. A Type
                    // outside the set leaves Stiffness unchecked, even if it is null.
                    validator.RuleFor(model => model.TranslationX.Stiffness).NotNull()
                        .When(instance => constraintTypesThatRequireTranslationStiffness.Contains(instance.TranslationX.Type));
                });

            // Same three rules as TranslationX, with each lambda reading TranslationY. Editing one
            // axis does not affect the others, so changes must be repeated on every axis.
            validator.RuleFor(instance => instance.TranslationY).NotNull();
            validator.When(
                instance => instance.TranslationY is not null,
                () =>
                {
                    validator.RuleFor(instance => instance.TranslationY.Type).IsInEnum(allowedTranslationConstraintTypes!);
                    validator.RuleFor(model => model.TranslationY.Stiffness).NotNull()
                        .When(instance => constraintTypesThatRequireTranslationStiffness.Contains(instance.TranslationY.Type));
                });


            // Z follows the X and Y pattern and reuses the same two captured sets.
            validator.RuleFor(instance => instance.TranslationZ).NotNull();
            validator.When(
                instance => instance.TranslationZ is not null,
                () =>
                {
                    validator.RuleFor(instance => instance.TranslationZ.Type).IsInEnum(allowedTranslationConstraintTypes!);
                    validator.RuleFor(model => model.TranslationZ.Stiffness).NotNull()
                        .When(instance => constraintTypesThatRequireTranslationStiffness.Contains(instance.TranslationZ.Type));
                });

            // Rotation uses its own pair of lookups. A type can therefore be allowed, or need
            // stiffness, for translation but not for rotation, or the other way round.
            var allowedRotationConstraintTypes = ConstraintExtensions.GetAllowedRotationConstraintsForType<TAnalysisObject>();
            var constraintTypesThatRequireRotationStiffness = ConstraintExtensions.GetRotationConstraintTypesThatRequireStiffness();

            // Each rotation component is checked independently. A null RotationX does not stop
            // RotationY or RotationZ from being validated.
            validator.RuleFor(instance => instance.RotationX).NotNull();
            validator.When(
                instance => instance.RotationX is not null,
                () =>
                {
                    // The Type check runs whether or not Stiffness is present, so a component can
                    // fail on both Type and Stiffness in one validation pass.
                    validator.RuleFor(instance => instance.RotationX.Type).IsInEnum(allowedRotationConstraintTypes!);
                    validator.RuleFor(model => model.RotationX.Stiffness).NotNull()
                        .When(instance => constraintTypesThatRequireRotationStiffness.Contains(instance.RotationX.Type));
                });

            validator.RuleFor(instance => instance.RotationY).NotNull();
            validator.When(
                instance => instance.RotationY is not null,
                () =>
                {
                    validator.RuleFor(instance => instance.RotationY.Type).IsInEnum(allowedRotationConstraintTypes!);
                    validator.RuleFor(model => model.RotationY.Stiffness).NotNull()
                        .When(instance => constraintTypesThatRequireRotationStiffness.Contains(instance.RotationY.Type));
                });


            // RotationZ is the last block registered, so its errors come after all translation
            // errors in the result.
            validator.RuleFor(instance => instance.RotationZ).NotNull();
            validator.When(
                instance => instance.RotationZ is not null,
                () =>
                {
                    validator.RuleFor(instance => instance.RotationZ.Type).IsInEnum(allowedRotationConstraintTypes!);
                    // The set here is the rotation requiring set. Copying a translation block into
                    // a rotation slot without switching sets would silently change which types
                    // need stiffness.
                    validator.RuleFor(model => model.RotationZ.Stiffness).NotNull()
                        .When(instance => constraintTypesThatRequireRotationStiffness.Contains(instance.RotationZ.Type));
                });
        }

        /// <summary>
        /// Add validation rules to an analysis object settable for validator.
        /// </summary>
        /// <typeparam name="TAnalysisObject">Type of the analysis object to add the validation rules to.</typeparam>
        /// <typeparam name="TTranslationStiffness">Type of the translational stiffness constraints to add the validation rules to.</typeparam>
        /// <typeparam name="TTranslationResistance">Type of the translational resistance constraints to add the validation rules to.</typeparam>
        /// <typeparam name="TRotationStiffness">Type of the rotational stiffness constraints to add the validation rules to.</typeparam>
        /// <typeparam name="TRotationResistance">Type of the rotational resistance constraints to add the validation rules to.</typeparam>
        /// <param name="validator">Validator for the validation.</param>
        public static void AddConstraintValidationRules<TAnalysisObject, TTranslationStiffness, TTranslationResistance, TRotationStiffness, TRotationResistance>(this AnalysisObjectValidator<TAnalysisObject> validator)
            where TAnalysisObject : IAnalysisObject, IHasTranslationConstraints<TTranslationStiffness, TTranslationResistance>, IHasRotationalConstraints<TRotationStiffness, TRotationResistance>
        {
            // The five-parameter overload begins with the same per-type allowed lookup. Its
            // constraint components carry a Resistance value in addition to Stiffness.
            var allowedTranslationConstraintTypes = ConstraintExtensions.GetAllowedTranslationConstraintsForType<TAnalysisObject>();
            // No separate resistance lookup is made. The stiffness requiring set below also
            // decides when Resistance is required.
            var constraintTypesThatRequireTranslationStiffness = ConstraintExtensions.GetTranslationConstraintTypesThatRequireStiffness();

            validator.RuleFor(instance => instance.TranslationX).NotNull();
            validator.When(
                instance => instance.TranslationX is not null,
                () =>
                {
                    // The nested rules again sit inside the null guard, because each one
                    // dereferences TranslationX.
                    validator.RuleFor(instance => instance.TranslationX.Type).IsInEnum(allowedTranslationConstraintTypes!);
                    validator.RuleFor(model => model.TranslationX.Stiffness).NotNull()
                        .When(instance => constraintTypesThatRequireTranslationStiffness.Contains(instance.TranslationX.Type));
                    // Resistance is gated by the same predicate as Stiffness, so a Type in the
                    // requiring set needs both values. If both are missing, two separate errors
                    // are reported for the one component.
                    validator.RuleFor(model => model.TranslationX.Resistance).NotNull()
                        .When(instance => constraintTypesThatRequireTranslationStiffness.Contains(instance.TranslationX.Type));
                });

            // TranslationY repeats the X block with the same captured sets, so the three
            // translation axes always accept the same types.
            validator.RuleFor(instance => instance.TranslationY).NotNull();
            validator.When(
                instance => instance.TranslationY is not null,
                () =>
                {
                    validator.RuleFor(instance => instance.TranslationY.Type).IsInEnum(allowedTranslationConstraintTypes!);
                    validator.RuleFor(model => model.TranslationY.Stiffness).NotNull()
                        .When(instance => constraintTypesThatRequireTranslationStiffness.Contains(instance.TranslationY.Type));
                    validator.RuleFor(model => model.TranslationY.Resistance).NotNull()
                        .When(instance => constraintTypesThatRequireTranslationStiffness.Contains(instance.TranslationY.Type));
                });

            // For TranslationZ the order is unchanged: NotNull first, then the guarded Type,
            // Stiffness and Resistance rules.
            validator.RuleFor(instance => instance.TranslationZ).NotNull();
            validator.When(
                instance => instance.TranslationZ is not null,
                () =>
                {
                    validator.RuleFor(instance => instance.TranslationZ.Type).IsInEnum(allowedTranslationConstraintTypes!);
                    validator.RuleFor(model => model.TranslationZ.Stiffness).NotNull()
                        .When(instance => constraintTypesThatRequireTranslationStiffness.Contains(instance.TranslationZ.Type));
                    validator.RuleFor(model => model.TranslationZ.Resistance).NotNull()
                        .When(instance => constraintTypesThatRequireTranslationStiffness.Contains(instance.TranslationZ.Type));
                });

            // The rotation sets are again looked up once per call and captured. Calling this
            // method twice on one validator registers every rule twice, which duplicates the
            // errors.
            var allowedRotationConstraintTypes = ConstraintExtensions.GetAllowedRotationConstraintsForType<TAnalysisObject>();
            var constraintTypesThatRequireRotationStiffness = ConstraintExtensions.GetRotationConstraintTypesThatRequireStiffness();

            validator.RuleFor(instance => instance.RotationX).NotNull();
            validator.When(
                instance => instance.RotationX is not null,
                () =>
                {
                    validator.RuleFor(instance => instance.RotationX.Type).IsInEnum(allowedRotationConstraintTypes!);
                    validator.RuleFor(model => model.RotationX.Stiffness).NotNull()
                        .When(instance => constraintTypesThatRequireRotationStiffness.Contains(instance.RotationX.Type));
                    // RotationX Resistance follows the translation pattern, tied to the rotation
                    // stiffness requiring set.
                    validator.RuleFor(model => model.RotationX.Resistance).NotNull()
                        .When(instance => constraintTypesThatRequireRotationStiffness.Contains(instance.RotationX.Type));
                });

            // RotationY needs its own guard, since the guard above covers only rules declared
            // inside its lambda.
            validator.RuleFor(instance => instance.RotationY).NotNull();
            validator.When(
                instance => instance.RotationY is not null,
                () =>
                {
                    validator.RuleFor(instance => instance.RotationY.Type).IsInEnum(allowedRotationConstraintTypes!);
                    validator.RuleFor(model => model.RotationY.Stiffness).NotNull()
                        .When(instance => constraintTypesThatRequireRotationStiffness.Contains(instance.RotationY.Type));
                    validator.RuleFor(model => model.RotationY.Resistance).NotNull()
                        .When(instance => constraintTypesThatRequireRotationStiffness.Contains(instance.RotationY.Type));
                });

            // RotationZ is the final component registered, and its rules close the method.
            validator.RuleFor(instance => instance.RotationZ).NotNull();
            validator.When(
                instance => instance.RotationZ is not null,
                () =>
                {
                    validator.RuleFor(instance => instance.RotationZ.Type).IsInEnum(allowedRotationConstraintTypes!);
                    validator.RuleFor(model => model.RotationZ.Stiffness).NotNull()
                        .When(instance => constraintTypesThatRequireRotationStiffness.Contains(instance.RotationZ.Type));
                    // When RotationZ is null, this rule and the two before it are skipped, and the
                    // only RotationZ error is the NotNull one.
                    validator.RuleFor(model => model.RotationZ.Resistance).NotNull()
                        .When(instance => constraintTypesThatRequireRotationStiffness.Contains(instance.RotationZ.Type));
                });
        }
    }
}
