namespace ModelExchanger.Excel.Conversion.Implementation.Extensions
{
    /// <summary>
    /// Validity of a free load as the spreadsheet names it; the members are those of the
    /// analysis model's <see cref="ModelExchanger.AnalysisDataModel.Enums.Validity"/>.
    /// </summary>
    public enum ExcelValidity
    {
        Both,
        PlusZ,
        MinusZ,
        FromTo,
        ZIsZero
    }
}
