/*
 * AutoMapper converter that writes one enum value as text through the injected enum mapper. The
 * destination and context arguments play no part, and a null mapper is rejected at construction.
 */
using AutoMapper;
using GarveNor.CodeContracts;
using GarveNor.Mappers;

namespace ModelExchanger.Excel.Conversion.Implementation.TypeConverters
{
    public sealed class EnumToStringConverter<TEnum> : ITypeConverter<TEnum, string>
    {
        private readonly IEnumMapper _enumMapper;

        public EnumToStringConverter(IEnumMapper enumMapper)
        {
            enumMapper.IsNotNull(nameof(enumMapper));

            _enumMapper = enumMapper;
        }

        public string Convert(TEnum source, string destination, ResolutionContext context)
        {
            return _enumMapper.EnumToString(typeof(TEnum), source);
        }
    }
}
