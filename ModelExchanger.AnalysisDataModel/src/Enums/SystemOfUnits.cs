namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// System of units of a model.
    /// </summary>
    public enum SystemOfUnits
    {
        Metric,
        Imperial
    }
}
