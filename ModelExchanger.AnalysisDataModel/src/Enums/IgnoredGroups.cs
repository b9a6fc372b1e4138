namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Groups of objects left out of a model.
    /// </summary>
    public enum IgnoredGroups
    {
        Structure,
        Loads
    }
}
