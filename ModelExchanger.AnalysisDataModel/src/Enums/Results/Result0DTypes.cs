namespace ModelExchanger.AnalysisDataModel.Enums.Results
{
    /// <summary>
    /// Kind of a 0D result.
    /// </summary>
    public enum Result0DTypes
    {
        DisplacementInNodes
    }
}
