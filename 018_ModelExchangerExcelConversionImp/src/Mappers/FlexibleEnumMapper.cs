namespace ModelExchanger.Excel.Conversion.Implementation.Mappers
{
    using System;
    using GarveNor;
    using ModelExchanger.Excel.DataAccess.Models.Subtypes;

    public sealed class FlexibleEnumMapper : IFlexibleEnumMapper
    {
        /// <summary>
        /// A null source maps to null. The int value int.MaxValue marks a free-text value, which is
        /// carried over as its string instead of as an enum member.
        /// </summary>
        public ExcelFlexibleEnum<TExcelEnum> MapToExcel<TAnalysisModelEnum, TExcelEnum>(FlexibleEnum<TAnalysisModelEnum> source)
            where TAnalysisModelEnum : struct, Enum
            where TExcelEnum : struct, Enum
        {
            if (source == null)
            {
                return null;
            }

            // The cast through object requires both enums to share an underlying type; the mapped
            // value is only used when the marker check below fails.
            TExcelEnum mapped = (TExcelEnum)(object)source.Value;
            if ((int)source != int.MaxValue)
            {
                return new ExcelFlexibleEnum<TExcelEnum>(mapped);
            }

            return new ExcelFlexibleEnum<TExcelEnum>(source.ToString());
        }

        public FlexibleEnum<TAnalysisModelEnum> MapToAdm<TExcelEnum, TAnalysisModelEnum>(ExcelFlexibleEnum<TExcelEnum> source)
            where TExcelEnum : struct, Enum
            where TAnalysisModelEnum : struct, Enum
        {
            if (source == null)
            {
                return null;
            }

            // Same convention in reverse: int.MaxValue marks free text, any other value is cast to
            // the analysis enum.
            TAnalysisModelEnum mapped = (TAnalysisModelEnum)(object)source.Value;
            if ((int)source != int.MaxValue)
            {
                return new FlexibleEnum<TAnalysisModelEnum>(mapped);
            }

            return new FlexibleEnum<TAnalysisModelEnum>(source.ToString());
        }
    }
}
