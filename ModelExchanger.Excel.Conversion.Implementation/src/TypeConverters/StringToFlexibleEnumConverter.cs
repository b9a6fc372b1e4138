/*
 * Parses text into a FlexibleEnum. Blank or whitespace text gives null, and a name the enum mapper
 * recognises gives a FlexibleEnum holding that enum value. Any other text is kept verbatim in a
 * FlexibleEnum built from the string instead of failing.
 */
using System;
using AutoMapper;
using GarveNor;
using GarveNor.CodeContracts;
using GarveNor.Mappers;

namespace ModelExchanger.Excel.Conversion.Implementation.TypeConverters
{
    public sealed class StringToFlexibleEnumConverter<T> : ITypeConverter<string, FlexibleEnum<T>> where T : struct, Enum
    {
        private readonly IEnumMapper _enumMapper;

        public StringToFlexibleEnumConverter(IEnumMapper enumMapper)
        {
            _enumMapper = enumMapper.IsNotNull(nameof(enumMapper));
        }

        public FlexibleEnum<T> Convert(string source, FlexibleEnum<T> destination, ResolutionContext context)
        {
            if (string.IsNullOrWhiteSpace(source))
            {
                return null;
            }

            var value = _enumMapper.StringToEnum(typeof(T), source);

            if (value == null)
            {
                return new FlexibleEnum<T>(source);
            }

            return new FlexibleEnum<T>((T)value);
        }
    }
}
