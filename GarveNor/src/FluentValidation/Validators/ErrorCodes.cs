/*
 * String constants used as error codes for validation messages. There are two families:
 * validator-named codes, whose value spells the constant's own name, and the ERR_ codes starting
 * at UniqueIdErrorCode, whose short upper-case values differ from their constant names. Because
 * these are const, their values are compiled into every referencing assembly, so changing one
 * means rebuilding those callers too.
 */
namespace GarveNor.FluentValidation.Validators
{
    public static class ErrorCodes
    {
        /// <summary>
        /// Each value through IncorrectColumnHeaderMessage equals its constant's name, so renaming
        /// a constant without changing its value keeps the emitted code the same, and the two then
        /// diverge.
        /// </summary>
        public const string EnumIsDefinedValidator = "EnumIsDefinedValidator";
        public const string RequiredWhenValidator = "RequiredWhenValidator";
        public const string ColorFormatValidator = "ColorFormatValidator";
        public const string DefaultValidator = "DefaultValidator";
        public const string MultipleEnumIsDefinedValidator = "MultipleEnumIsDefinedValidator";
        public const string EdgeShapesValidator = "EdgeShapesValidator";
        public const string MemberThicknessValidator = "MemberThicknessValidator";
        public const string DefaultWhenValidator = "DefaultWhenValidator";
        public const string RangeWhenValidator = "RangeWhenValidator";
        public const string EnumValueAllowedNotWhenValidator = "EnumValueAllowedNotWhenValidator";
        public const string CoordinateNodesValidator = "CoordinateNodesValidator";
        public const string RequiredWhenDoubleValidator = "RequiredWhenDoubleValidator";
        public const string InvalidColumnHeaderValidator = "InvalidColumnHeaderValidator";
        public const string MissingColumnValidator = "MissingColumnValidator";
        public const string InvalidWorksheetNameValidator = "InvalidWorksheetNameValidator";
        public const string CannotHaveValueWhenValidator = "CannotHaveValueWhenValidator";
        public const string IncorrectVariableColumnCountValidator = "IncorrectVariableColumnCountValidator";
        public const string IncorrectVariableColumnIndexValidator = "IncorrectVariableColumnIndexValidator";
        public const string EnumAllowedValuesValidator = "EnumAllowedValuesValidator";
        public const string PredicateValidator = "PredicateValidator";
        public const string UpdateNotDeletedElementsTypeGroupValidator = "UpdateNotDeletedElementsTypeGroupValidator";
        public const string UpdateNotDeletedElementsTypeValidator = "UpdateNotDeletedElementsTypeValidator";
        public const string IncorrectColumnHeaderMessage = "IncorrectColumnHeaderMessage";
        /// <summary>
        /// From here on, values use the ERR_ prefix, e.g. RequiredErrorCode is emitted as
        /// ERR_REQUIRED, so any code matching on text must use these values, not the constant
        /// names.
        /// </summary>
        public const string UniqueIdErrorCode = "ERR_UNIQUE_ID";
        public const string RequiredWhenErrorCode = "ERR_REQUIRED_WHEN";
        public const string RequiredErrorCode = "ERR_REQUIRED";
        public const string ValueNotAllowedErrorCode = "ERR_VALUE_NOT_ALLOWED";
        /// <summary>
        /// Unknown and UnsupportedVersion follow no name pattern: their values are ERR_UNKNOWN and
        /// ERR_VERSION.
        /// </summary>
        public const string Unknown = "ERR_UNKNOWN";
        public const string UnsupportedVersion = "ERR_VERSION";
    }
}
