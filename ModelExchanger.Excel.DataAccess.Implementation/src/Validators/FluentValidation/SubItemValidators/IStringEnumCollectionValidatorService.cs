/*
 * Validates a text field against the enum type TEnum and returns validation data.
 */
using System;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators
{
    public interface IStringEnumCollectionValidatorService<TEnum> where TEnum : struct, IConvertible
    {
        ValidationData IsValid(string field);
    }
}
