namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Part of the structure a free load applies to.
    /// </summary>
    public enum Validity
    {
        Both,
        PlusZ,
        MinusZ,
        FromTo,
        ZIsZero
    }
}
