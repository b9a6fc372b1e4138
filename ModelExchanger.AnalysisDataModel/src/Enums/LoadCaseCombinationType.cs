namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Type of a load combination.
    /// </summary>
    public enum LoadCaseCombinationType
    {
        Characteristic
    }
}
