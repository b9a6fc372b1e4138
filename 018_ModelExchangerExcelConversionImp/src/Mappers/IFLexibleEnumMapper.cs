using GarveNor;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using System;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers
{
    /// <summary>
    /// Represents a mapper for <see cref="FlexibleEnum{TEnum}"/> to SAF <see cref="ExcelFlexibleEnum{TEnum}"/>
    /// </summary>
    public interface IFlexibleEnumMapper
    {
        /// <summary>
        /// Maps an ADM-based <see cref="FlexibleEnum{TAnalysisModelEnum}"/> <paramref name="source"/> instance to the relevant <see cref="ExcelFlexibleEnum{TExcelEnum}"/>
        /// </summary>
        ExcelFlexibleEnum<TExcelEnum> MapToExcel<TAnalysisModelEnum, TExcelEnum>(FlexibleEnum<TAnalysisModelEnum> source) where TAnalysisModelEnum : struct, Enum where TExcelEnum : struct, Enum;

        /// <summary>
        /// Maps an SAF-based <see cref="ExcelFlexibleEnum{TExcelEnum}"/> <paramref name="source"/> instance to the relevant <see cref="FlexibleEnum{TAnalysisModelEnum}"/>
        /// </summary>
        FlexibleEnum<TAnalysisModelEnum> MapToAdm<TExcelEnum, TAnalysisModelEnum>(ExcelFlexibleEnum<TExcelEnum> source) where TExcelEnum : struct, Enum where TAnalysisModelEnum : struct, Enum;
    }
}
