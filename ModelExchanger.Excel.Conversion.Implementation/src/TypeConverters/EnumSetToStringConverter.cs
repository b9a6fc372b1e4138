/*
 * AutoMapper converter from a set of enum values to ';'-joined text, using the shared base logic.
 * ConvertSource gives the same result without a resolution context, and the destination and
 * context are ignored.
 */
using System.Collections.Generic;
using AutoMapper;
using GarveNor.Mappers;

namespace ModelExchanger.Excel.Conversion.Implementation.TypeConverters
{
    public sealed class EnumSetToStringConverter<TEnum> : EnumEnumerableToStringConverter<TEnum>, ITypeConverter<ISet<TEnum>, string>
    {
        public EnumSetToStringConverter(IEnumMapper enumMapper) : base(enumMapper)
        {
        }

        public string Convert(ISet<TEnum> source, string destination, ResolutionContext context)
        {
            return this.ConvertSource(source);
        }

        public string ConvertSource(ISet<TEnum> source)
        {
            return this.ConvertHelp(source);
        }

    }
}
