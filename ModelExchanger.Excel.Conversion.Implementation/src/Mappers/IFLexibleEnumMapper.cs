using GarveNor;
using System;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers
{
    /// <summary>
    /// Represents a mapper for <see cref="FlexibleEnum{TEnum}"/> to the text of an Excel cell
    /// </summary>
    public interface IFlexibleEnumMapper
    {
        /// <summary>
        /// Maps an ADM-based <see cref="FlexibleEnum{TAnalysisModelEnum}"/> <paramref name="source"/> instance to the text of an Excel cell
        /// </summary>
        string MapToExcel<TAnalysisModelEnum>(FlexibleEnum<TAnalysisModelEnum> source) where TAnalysisModelEnum : struct, Enum;

        /// <summary>
        /// Maps the text <paramref name="source"/> of an Excel cell to the relevant <see cref="FlexibleEnum{TAnalysisModelEnum}"/>
        /// </summary>
        FlexibleEnum<TAnalysisModelEnum> MapToAdm<TAnalysisModelEnum>(string source) where TAnalysisModelEnum : struct, Enum;
    }
}
