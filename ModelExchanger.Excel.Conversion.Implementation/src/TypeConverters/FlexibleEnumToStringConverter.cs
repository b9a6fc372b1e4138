/*
 * Writes a FlexibleEnum as text. An int value of int.MaxValue returns the value's own ToString.
 * Any other value is cast to T and written through the enum mapper.
 */
using System;
using AutoMapper;
using GarveNor;
using GarveNor.CodeContracts;
using GarveNor.Mappers;

namespace ModelExchanger.Excel.Conversion.Implementation.TypeConverters
{
    public sealed class FlexibleEnumToStringConverter<T> : ITypeConverter<FlexibleEnum<T>, string> where T : struct, Enum
    {
        private readonly IEnumMapper _enumMapper;

        public FlexibleEnumToStringConverter(IEnumMapper enumMapper)
        {
            _enumMapper = enumMapper.IsNotNull(nameof(enumMapper));
        }

        public string Convert(FlexibleEnum<T> source, string destination, ResolutionContext context)
        {
            // when not containing one of the known values
            if ((int)source == int.MaxValue)
            {
                return source.ToString();
            }

            var value = (T)source;

            return _enumMapper.EnumToString(typeof(T), value);
        }
    }
}
