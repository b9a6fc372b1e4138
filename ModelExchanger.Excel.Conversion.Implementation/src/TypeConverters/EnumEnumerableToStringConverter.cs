/*
 * Base for writing a collection of enum values as one string: each value gets the enum mapper's
 * form without spaces, and StringArrayParser joins the results with ';'. A null or empty
 * collection yields an empty string.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.Shared.Implementation.Parsers;

namespace ModelExchanger.Excel.Conversion.Implementation.TypeConverters
{
    public abstract class EnumEnumerableToStringConverter<TEnum>
    {
        private readonly IEnumMapper enumMapper;

        public EnumEnumerableToStringConverter(IEnumMapper enumMapper)
        {
            this.enumMapper = enumMapper.IsNotNull(nameof(enumMapper));
        }

        public string ConvertHelp(IEnumerable<TEnum> source)
        {
            if (source == null)
            {
                return string.Empty;
            }

            // Materialised once so that the emptiness test and the projection do not enumerate the
            // source twice.
            var elements = source.ToList();
            if (!elements.Any())
            {
                return string.Empty;
            }

            var s = elements.Select(item => this.enumMapper.EnumToStringNoSpaces(typeof(TEnum), item));

            return StringArrayParser.ParseArray(s.ToArray(), ";");
        }
    }
}
