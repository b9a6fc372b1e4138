namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// End of an element positions are measured from.
    /// </summary>
    public enum Origin
    {
        FromStart,
        FromEnd
    }
}
