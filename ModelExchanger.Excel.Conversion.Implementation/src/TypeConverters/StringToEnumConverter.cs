/*
 * Parses text into TEnum through the enum mapper, where TEnum may be a nullable enum. For Load?
 * the mapper receives Load. A null result is then returned as null for nullable targets and raises
 * AutoMapperMappingException for plain enums.
 */
using System;
using AutoMapper;
using GarveNor.CodeContracts;
using GarveNor.Mappers;

namespace ModelExchanger.Excel.Conversion.Implementation.TypeConverters
{
    public sealed class StringToEnumConverter<TEnum> : ITypeConverter<string, TEnum>
    {
        private readonly IEnumMapper _enumMapper;

        public StringToEnumConverter(IEnumMapper enumMapper)
        {
            enumMapper.IsNotNull(nameof(enumMapper));

            _enumMapper = enumMapper;
        }

        public TEnum Convert(string source, TEnum destination, ResolutionContext context)
        {
            var targetType = typeof(TEnum);

            bool targetTypeIsNullable = Nullable.GetUnderlyingType(targetType) != null;

            var result = _enumMapper.StringToEnum(Nullable.GetUnderlyingType(targetType) ?? targetType, source);

            if (!targetTypeIsNullable && result == null)
            {
                throw new AutoMapperMappingException($"Failed to parse '{source}' as {typeof(TEnum).Name} enumeration value");
            }

            // Unboxes the mapper's object, or yields null when TEnum is nullable and nothing
            // matched.
            return (TEnum)result;
        }
    }
}
