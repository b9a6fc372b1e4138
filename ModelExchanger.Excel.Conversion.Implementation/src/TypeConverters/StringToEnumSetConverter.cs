/*
 * Set-based parser: CreateCollection supplies a HashSet, so text such as "A;B;A" gives a set of
 * two members. ConvertSource casts the base result back to ISet, and IsNotNull fails if the
 * collection is not a set.
 */
using System.Collections.Generic;
using AutoMapper;
using GarveNor.CodeContracts;
using GarveNor.Mappers;

namespace ModelExchanger.Excel.Conversion.Implementation.TypeConverters
{
    public sealed class StringToEnumSetConverter<TEnum> : StringToEnumEnumerableConverter<TEnum>, ITypeConverter<string, ISet<TEnum>>
    {
        public StringToEnumSetConverter(IEnumMapper enumMapper) : base(enumMapper) { }

        protected override ICollection<TEnum> CreateCollection()
        {
            return new HashSet<TEnum>();
        }

        public ISet<TEnum> Convert(string source, ISet<TEnum> destination, ResolutionContext context)
        {
            return this.ConvertSource(source);
        }

        public ISet<TEnum> ConvertSource(string source)
        {
            return (this.ConvertHelp(source) as ISet<TEnum>).IsNotNull("Conversion result");
        }
    }
}
