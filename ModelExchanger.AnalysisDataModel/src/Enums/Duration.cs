namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Duration of a load case.
    /// </summary>
    public enum Duration
    {
        Permanent,
        Short
    }
}
