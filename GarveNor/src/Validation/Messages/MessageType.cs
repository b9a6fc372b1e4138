/*
 * Lists the kinds of validation message as enum members. They carry no explicit numbers, so each
 * takes its position as its value, starting at zero.
 */
namespace GarveNor.Validation.Messages
{
    /// <summary>
    /// Kinds of validation message.
    /// </summary>
    public enum MessageType
    {
        RequiredField,
        RequiredFieldConditional,
        ColorFormat,
        RangeConditional,
        EdgeIndexOutOfRange,
        EnumIsDefined,
        ValueNotAllowedConditional,
        ReferenceError,
        UniqueValue,
        InvalidFormatError,
        UniqueId,
        LoadCaseIsBeingReferencedMoreThanOnceInTheSameCombination
    }
}
