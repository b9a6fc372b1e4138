namespace ModelExchanger.Excel.Conversion.Implementation.Mappers
{
    using System;
    using GarveNor;
    using GarveNor.Mappers;

    public sealed class FlexibleEnumMapper : IFlexibleEnumMapper
    {
        private readonly IEnumMapper enumMapper;

        public FlexibleEnumMapper(IEnumMapper enumMapper)
        {
            this.enumMapper = enumMapper;
        }

        /// <summary>
        /// A null source maps to null. The int value int.MaxValue marks a free-text value, which is
        /// carried over as its string instead of as an enum member.
        /// </summary>
        public string MapToExcel<TAnalysisModelEnum>(FlexibleEnum<TAnalysisModelEnum> source)
            where TAnalysisModelEnum : struct, Enum
        {
            if (source == null)
            {
                return null;
            }

            // A member is written as its text from the enum mapper (the workbook's enum
            // translations); that text is only used when the marker check below fails.
            string mapped = enumMapper.EnumToString(source.Value);
            if ((int)source != int.MaxValue)
            {
                return mapped;
            }

            return source.ToString();
        }

        public FlexibleEnum<TAnalysisModelEnum> MapToAdm<TAnalysisModelEnum>(string source)
            where TAnalysisModelEnum : struct, Enum
        {
            if (source == null)
            {
                return null;
            }

            // Same convention in reverse: text the enum mapper knows becomes that member, any other
            // text is kept as free text (int.MaxValue).
            TAnalysisModelEnum? mapped = enumMapper.StringToEnum<TAnalysisModelEnum?>(source);
            if (mapped.HasValue)
            {
                return new FlexibleEnum<TAnalysisModelEnum>(mapped.Value);
            }

            return new FlexibleEnum<TAnalysisModelEnum>(source);
        }
    }
}
