/*
 * Checks a semicolon-separated text list of TEnum names. Each entry must map through IEnumMapper,
 * and no enum value may appear twice. The first failing entry is returned as the wrong value. A
 * field that yields no entries is valid.
 */
using System;
using System.Collections.Generic;
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.Shared.Implementation.Parsers;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators
{
    /// <summary>
    /// String enum collection validator service
    /// </summary>
    public class StringEnumCollectionValidatorService<TEnum>: IStringEnumCollectionValidatorService<TEnum>
        where TEnum: struct, IConvertible
    {
        private readonly IEnumMapper enumMapper;

        /// <summary>
        /// Default contructor.
        /// </summary>
        /// <param name="enumMapper">The enum mapper.</param>
        public StringEnumCollectionValidatorService(IEnumMapper enumMapper)
        {
            this.enumMapper = enumMapper.IsNotNull(nameof(enumMapper));
        }

        /// <summary>
        /// Validates the specified field.
        /// </summary>
        /// <param name="field">The field.</param>
        /// <returns></returns>
        public ValidationData IsValid(string field)
        {
            // StringArrayParser decides how entries are trimmed and whether empty ones are
            // dropped; a null or empty result means nothing to check.
            var splitted = StringArrayParser.ParseString(field, ';');
            if (splitted == null || splitted.Count <= 0)
            {
                return new ValidationData(true, null);
            }

            // check if there are no duplicate entries
            ISet<TEnum> hashSet = new HashSet<TEnum>();
            foreach (var splittedField in splitted)
            {
                // A null result means the entry is not a name the mapper knows for TEnum.
                var mapped = enumMapper.StringToEnum(typeof(TEnum), splittedField);
                if (mapped == null)
                {
                    return new ValidationData(false, splittedField);
                }

                // Mapped is valid
                var mappedEnum = (TEnum) mapped;
                // Duplicates are found on the mapped value, so two spellings that map to the same
                // member also fail.
                if (hashSet.Contains(mappedEnum))
                {
                    // The three-argument constructor keeps the entry as the wrong value and puts a
                    // separate text in Reason.
                    return new ValidationData(false, splittedField, "This enum is set more then once !");
                }

                hashSet.Add(mappedEnum);
            }

            return new ValidationData(true, null);
        }
    }
}
