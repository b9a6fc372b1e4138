using System;
using System.Linq;
using GarveNor.FluentValidation.Validators;
using GarveNor.Mappers;
using GarveNor.FluentValidation;
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation
{
    /// <summary>
    /// Extension methods for ExcelConstraintValidators
    /// </summary>
    public static class ExcelConstraintValidatorExtensions
    {
        #region Types

        /// <summary>
        /// Validates constraint types
        /// </summary>
        /// <typeparam name="TExcelObject">Excel model type.</typeparam>
        /// <typeparam name="TTranslation">Translation type.</typeparam>
        /// <typeparam name="TRotation">Rotation type.</typeparam>
        /// <param name="validator">Validator to apply rules to.</param>
        /// <param name="enumMapper">Enumeration mapper.</param>
        /// <exception cref="T:System.Exception">Thrown if any exception occurs.</exception>
        public static void ValidateTypes<TExcelObject, TTranslation, TRotation>(this ExcelBaseValidator<TExcelObject> validator, IEnumMapper enumMapper)
            where TExcelObject : ExcelObjectBase, IExcelHasTranslationConstraints<TTranslation>, IExcelHasRotationConstraints<TRotation>
        {
            // Materialised once so that the three translation rules share one array instead of
            // each enumerating the allowed set again.
            // The point support allows every constraint kind, so its lists are the full sets.
            var allowedTransTypes = ConstraintExtensions.GetAllowedTranslationConstraintsForType<StructuralPointSupport>().ToArray();
            // The first validator rewrites text that does not map to a ConstraintType into the
            // Unknown name. The allowed-values check then runs on the column value, so the same
            // rule both normalises and restricts the cell.
            validator
                .RuleFor(m => m.TranslationXType)
                .SetValidator(new EnumIsDefinedWidthDefaultValidator<TExcelObject, ConstraintType>(enumMapper, m => { m.TranslationXType = ConstraintType.Free.ToString(); }))
                .SetValidator(new EnumAllowedValuesValidator<ConstraintType>(enumMapper, allowedTransTypes));
            validator
                .RuleFor(m => m.TranslationYType)
                .SetValidator(new EnumIsDefinedWidthDefaultValidator<TExcelObject, ConstraintType>(enumMapper, m => { m.TranslationYType = ConstraintType.Free.ToString(); }))
                .SetValidator(new EnumAllowedValuesValidator<ConstraintType>(enumMapper, allowedTransTypes));
            validator
                .RuleFor(m => m.TranslationZType)
                .SetValidator(new EnumIsDefinedWidthDefaultValidator<TExcelObject, ConstraintType>(enumMapper, m => { m.TranslationZType = ConstraintType.Free.ToString(); }))
                .SetValidator(new EnumAllowedValuesValidator<ConstraintType>(enumMapper, allowedTransTypes));

            // Rotation uses its own allowed set, separate from translation, so a type can be
            // accepted on one axis kind and rejected on the other.
            var allowedRotTypes = ConstraintExtensions.GetAllowedRotationConstraintsForType<StructuralPointSupport>().ToArray();
            validator
                .RuleFor(m => m.RotationXType)
                .SetValidator(new EnumIsDefinedWidthDefaultValidator<TExcelObject, ConstraintType>(enumMapper, m => { m.RotationXType = ConstraintType.Free.ToString(); }))
                .SetValidator(new EnumAllowedValuesValidator<ConstraintType>(enumMapper, allowedRotTypes));
            validator
                .RuleFor(m => m.RotationYType)
                .SetValidator(new EnumIsDefinedWidthDefaultValidator<TExcelObject, ConstraintType>(enumMapper, m => { m.RotationYType = ConstraintType.Free.ToString(); }))
                .SetValidator(new EnumAllowedValuesValidator<ConstraintType>(enumMapper, allowedRotTypes));
            validator
                .RuleFor(m => m.RotationZType)
                .SetValidator(new EnumIsDefinedWidthDefaultValidator<TExcelObject, ConstraintType>(enumMapper, m => { m.RotationZType = ConstraintType.Free.ToString(); }))
                .SetValidator(new EnumAllowedValuesValidator<ConstraintType>(enumMapper, allowedRotTypes));
        }

        #endregion

        #region Stiffness

        /// <summary>
        /// Validates constraints with required and removes unwanted values.
        /// </summary>
        /// <typeparam name="TExcelObject">Excel model type.</typeparam>
        /// <typeparam name="TTranslation">Translation type.</typeparam>
        /// <typeparam name="TRotation">Rotation type.</typeparam>
        /// <param name="validator">Validator to apply rules to.</param>
        /// <param name="enumMapper">Enumeration mapper.</param>
        /// <exception cref="T:System.Exception">Thrown if any exception occurs.</exception>
        public static void ValidateConstraint<TExcelObject, TTranslation, TRotation>(this ExcelBaseValidator<TExcelObject> validator, IEnumMapper enumMapper)
            where TExcelObject : ExcelObjectBase, IExcelHasTranslationConstraints<TTranslation>, IExcelHasRotationConstraints<TRotation>
        {
            // Each stiffness rule is required only when the matching type needs it. When the type
            // does not need it, the stiffness cell is cleared as a side effect of validating, so
            // validation also changes the row.
            validator
                .RuleFor(m => m.TranslationXStiffness)
                .SetValidator(new RequiredWhenGenericValidator<TExcelObject>(enumMapper, (model, mapper) => Validate(
                    NeededStiffnessTrans(GetConstraintType(model.TranslationXType, mapper)),
                    () => ResetAction<TExcelObject, TTranslation, TRotation>(model, nameof(model.TranslationXStiffness)))));
            validator
                .RuleFor(m => m.TranslationYStiffness)
                .SetValidator(new RequiredWhenGenericValidator<TExcelObject>(enumMapper, (model, mapper) => Validate(
                    NeededStiffnessTrans(GetConstraintType(model.TranslationYType, mapper)),
                    () => ResetAction<TExcelObject, TTranslation, TRotation>(model, nameof(model.TranslationYStiffness)))));
            validator
                .RuleFor(m => m.TranslationZStiffness)
                .SetValidator(new RequiredWhenGenericValidator<TExcelObject>(enumMapper, (model, mapper) => Validate(
                    NeededStiffnessTrans(GetConstraintType(model.TranslationZType, mapper)),
                    () => ResetAction<TExcelObject, TTranslation, TRotation>(model, nameof(model.TranslationZStiffness)))));

            // Rotation uses NeededStiffnessRot, which does not include the flexible tension or
            // compression types that translation accepts.
            validator
                .RuleFor(m => m.RotationXStiffness)
                .SetValidator(new RequiredWhenGenericValidator<TExcelObject>(enumMapper, (model, mapper) => Validate(
                    NeededStiffnessRot(GetConstraintType(model.RotationXType, mapper)),
                    () => ResetAction<TExcelObject, TTranslation, TRotation>(model, nameof(model.RotationXStiffness)))));
            validator
                .RuleFor(m => m.RotationYStiffness)
                .SetValidator(new RequiredWhenGenericValidator<TExcelObject>(enumMapper, (model, mapper) => Validate(
                    NeededStiffnessRot(GetConstraintType(model.RotationYType, mapper)),
                    () => ResetAction<TExcelObject, TTranslation, TRotation>(model, nameof(model.RotationYStiffness)))));
            validator
                .RuleFor(m => m.RotationZStiffness)
                .SetValidator(new RequiredWhenGenericValidator<TExcelObject>(enumMapper, (model, mapper) => Validate(
                    NeededStiffnessRot(GetConstraintType(model.RotationZType, mapper)),
                    () => ResetAction<TExcelObject, TTranslation, TRotation>(model, nameof(model.RotationZStiffness)))));
        }

        /// <summary>
        /// Resets data for properties.
        /// </summary>
        /// <typeparam name="TExcelObject">Excel model type.</typeparam>
        /// <typeparam name="TTranslation">Translation type.</typeparam>
        /// <typeparam name="TRotation">Rotation type.</typeparam>
        /// <param name="excelItem">Excel item.</param>
        /// <param name="actionName">Name of the action.</param>
        /// <exception cref="T:System.Exception">Thrown if any exception occurs.</exception>
        public static void ResetAction<TExcelObject, TTranslation, TRotation>(TExcelObject excelItem, string actionName)
            where TExcelObject : ExcelObjectBase, IExcelHasTranslationConstraints<TTranslation>, IExcelHasRotationConstraints<TRotation>
        {
            // The case labels use nameof on the interface members, so they equal the names built
            // with nameof(model.X) by the callers. Any other name falls through and leaves the
            // item unchanged.
            switch (actionName)
            {
                case nameof(IExcelHasTranslationConstraints<TTranslation>.TranslationXStiffness):
                    // This resets the value to the default of its declared type, for example null
                    // for a reference or nullable type and 0 for a plain number.
                    excelItem.TranslationXStiffness = default;
                    break;
                case nameof(IExcelHasTranslationConstraints<TTranslation>.TranslationYStiffness):
                    excelItem.TranslationYStiffness = default;
                    break;
                case nameof(IExcelHasTranslationConstraints<TTranslation>.TranslationZStiffness):
                    excelItem.TranslationZStiffness = default;
                    break;
                case nameof(IExcelHasRotationConstraints<TRotation>.RotationXStiffness):
                    excelItem.RotationXStiffness = default;
                    break;
                case nameof(IExcelHasRotationConstraints<TRotation>.RotationYStiffness):
                    excelItem.RotationYStiffness = default;
                    break;
                case nameof(IExcelHasRotationConstraints<TRotation>.RotationZStiffness):
                    excelItem.RotationZStiffness = default;
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Resistance

        /// <summary>
        /// Validates constraints with required and removes unwanted values.
        /// </summary>
        /// <typeparam name="TExcelObject">Excel model type.</typeparam>
        /// <typeparam name="TTranslationStiffness">Translation stiffness type.</typeparam>
        /// <typeparam name="TTranslationResistance">Translation resistance type.</typeparam>
        /// <typeparam name="TRotationStiffness">Rotation stiffness type.</typeparam>
        /// <typeparam name="TRotationResistance">Rotation resistance type.</typeparam>
        /// <param name="validator">Validator to apply rules to.</param>
        /// <param name="enumMapper">Enumeration mapper.</param>
        /// <exception cref="T:System.Exception">Thrown if any exception occurs.</exception>
        public static void ValidateConstraints<TExcelObject, TTranslationStiffness, TTranslationResistance, TRotationStiffness, TRotationResistance>(this ExcelBaseValidator<TExcelObject> validator, IEnumMapper enumMapper)
            where TExcelObject : ExcelObjectBase, IExcelHasTranslationConstraints<TTranslationStiffness, TTranslationResistance>, IExcelHasRotationConstraints<TRotationStiffness, TRotationResistance>
        {
            // The stiffness rules are registered first with the stiffness type arguments, and the
            // resistance rules are added to the same validator afterwards. Both sets read the same
            // type columns.
            validator.ValidateConstraint<TExcelObject, TTranslationStiffness, TRotationStiffness>(enumMapper);

            validator
                .RuleFor(m => m.TranslationXResistance)
                .SetValidator(new RequiredWhenGenericValidator<TExcelObject>(enumMapper, (model, mapper) => Validate(
                    NeededResistance(GetConstraintType(((IExcelHasTranslationConstraints<TTranslationStiffness>)model).TranslationXType, mapper)),
                    () => model.TranslationXResistance = default)));
            validator
                .RuleFor(m => m.TranslationYResistance)
                .SetValidator(new RequiredWhenGenericValidator<TExcelObject>(enumMapper, (model, mapper) => Validate(
                    NeededResistance(GetConstraintType(((IExcelHasTranslationConstraints<TTranslationStiffness>)model).TranslationYType, mapper)),
                    () => model.TranslationYResistance = default)));
            validator
                .RuleFor(m => m.TranslationZResistance)
                .SetValidator(new RequiredWhenGenericValidator<TExcelObject>(enumMapper, (model, mapper) => Validate(
                    NeededResistance(GetConstraintType(((IExcelHasTranslationConstraints<TTranslationStiffness>)model).TranslationZType, mapper)),
                    () => model.TranslationZResistance = default)));

            // Resistance uses the same NeededResistance test for rotation as for translation, so
            // only Plastic keeps it on either axis kind.
            validator
                .RuleFor(m => m.RotationXResistance)
                .SetValidator(new RequiredWhenGenericValidator<TExcelObject>(enumMapper, (model, mapper) => Validate(
                    NeededResistance(GetConstraintType(((IExcelHasRotationConstraints<TRotationStiffness>)model).RotationXType, mapper)),
                    () => model.RotationXResistance = default)));
            validator
                .RuleFor(m => m.RotationYResistance)
                .SetValidator(new RequiredWhenGenericValidator<TExcelObject>(enumMapper, (model, mapper) => Validate(
                    NeededResistance(GetConstraintType(((IExcelHasRotationConstraints<TRotationStiffness>)model).RotationYType, mapper)),
                    () => model.RotationYResistance = default)));
            validator
                .RuleFor(m => m.RotationZResistance)
                .SetValidator(new RequiredWhenGenericValidator<TExcelObject>(enumMapper, (model, mapper) => Validate(
                    NeededResistance(GetConstraintType(((IExcelHasRotationConstraints<TRotationStiffness>)model).RotationZType, mapper)),
                    () => model.RotationZResistance = default)));
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Validates the specified needed.
        /// </summary>
        /// <param name="needed">Needed value.</param>
        /// <param name="reset">Reset action.</param>
        /// <exception cref="T:System.Exception">Thrown if any exception occurs.</exception>
        /// <returns>A <see cref="bool" /> value indicating if the object is valid.</returns>
        public static bool Validate(this bool needed, Action reset)
        {
            // The reset runs only for rows that do not need the value, and its result is ignored.
            // The return value alone decides whether the value is required.
            if (!needed)
                reset();

            // If this returns true, the value is required. If it returns false, the value is
            // optional and has already been cleared.
            return needed;
        }

        /// <summary>
        /// Checks if constraint is needed for stiffness in translation.
        /// </summary>
        /// <param name="constrain">The constraint to check.</param>
        /// <exception cref="T:System.Exception">Thrown if any exception occurs.</exception>
        /// <returns>A <see cref="bool"/> value indicating if needed.</returns>
        public static bool NeededStiffnessTrans(ConstraintType? constrain)
        {
            // The checks are nested. Plastic needs resistance, which implies rotation stiffness,
            // which implies translation stiffness. For example, Plastic makes all three required,
            // Linear needs both stiffnesses but no resistance, and FlexibleTensionOnly needs only
            // translation stiffness. A null type matches none of these, so the dependent value is
            // cleared.
            return constrain == ConstraintType.FlexibleTensionOnly ||
                   constrain == ConstraintType.FlexibleCompressionOnly ||
                   NeededStiffnessRot(constrain);
        }

        /// <summary>
        /// Checks if constraint is needed for stiffness in rotation.
        /// </summary>
        /// <param name="constrain">The constraint to check.</param>
        /// <exception cref="T:System.Exception">Thrown if any exception occurs.</exception>
        /// <returns>A <see cref="bool"/> value indicating if needed.</returns>
        public static bool NeededStiffnessRot(ConstraintType? constrain)
        {
            // Linear or Plastic needs rotation stiffness, and every other type, including null,
            // does not.
            return constrain == ConstraintType.Flexible ||
                   NeededResistance(constrain);
        }

        /// <summary>
        /// Checks if constraint is needed for resistance.
        /// </summary>
        /// <param name="constrain">The constraint to check.</param>
        /// <exception cref="T:System.Exception">Thrown if any exception occurs.</exception>
        /// <returns>A <see cref="bool"/> value indicating if needed.</returns>
        public static bool NeededResistance(this ConstraintType? constrain)
        {
            // Plastic is the only type that needs resistance, and it also needs both stiffnesses
            // through the callers above.
            return constrain == ConstraintType.NonLinear;
        }

        /// <summary>
        /// Gets the constraint type from text value.
        /// </summary>
        /// <param name="translationType">Translation text.</param>
        /// <param name="enumMapper">The enum mapper.</param>
        /// <exception cref="T:System.Exception">Thrown if any exception occurs.</exception>
        /// <returns>The Constraint type from text value.</returns>
        public static ConstraintType? GetConstraintType(this string translationType, IEnumMapper enumMapper)
        {
            // With no mapper the type cannot be read. Null then makes every Needed check false, so
            // the dependent stiffness and resistance values get cleared rather than required.
            if (enumMapper is null)
                return null;

            // An empty or whitespace cell counts as no type, with the same clearing effect as an
            // unmapped value.
            if (string.IsNullOrWhiteSpace(translationType))
                return null;

            // The mapper returns an object, so the result is checked for null and for its runtime
            // type before the cast.
            var constrain = enumMapper.StringToEnum(typeof(ConstraintType), translationType);
            if (constrain == null)
                return null;

            // A mapper result of another type is treated as unmapped instead of throwing at the
            // cast below.
            if (!(constrain is ConstraintType))
                return null;

            return (ConstraintType?)constrain;
        }
        #endregion
    }
}
