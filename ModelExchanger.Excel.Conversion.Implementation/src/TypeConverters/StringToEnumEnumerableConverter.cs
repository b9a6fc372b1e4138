/*
 * Base for parsing ';'-separated text into enum values. StringArrayParser splits the text, each
 * part goes through the enum mapper, and derived classes choose the collection type through
 * CreateCollection. Null or empty input yields an empty new collection rather than null.
 */
using System.Collections.Generic;
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.Shared.Implementation.Parsers;

namespace ModelExchanger.Excel.Conversion.Implementation.TypeConverters
{
    public abstract class StringToEnumEnumerableConverter<TEnum>
    {
        private readonly IEnumMapper enumMapper;

        /// <summary>
        /// Called for every conversion, so each result is a fresh collection.
        /// </summary>
        protected abstract ICollection<TEnum> CreateCollection();

        public StringToEnumEnumerableConverter(IEnumMapper enumMapper)
        {
            this.enumMapper = enumMapper.IsNotNull(nameof(enumMapper));
        }

        public IEnumerable<TEnum> ConvertHelp(string source)
        {
            var ids = StringArrayParser.ParseString(source, ';');
            if (ids == null || ids.Count <= 0)
            {
                return this.CreateCollection();
            }

            var result = this.CreateCollection();
            foreach (var id in ids)
            {
                result.Add(this.enumMapper.StringToEnum<TEnum>(id));
            }

            return result;
        }
    }
}
