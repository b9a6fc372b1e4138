namespace ModelExchanger.AnalysisDataModel.Enums.Results
{
    /// <summary>
    /// Kind of value a reinforcement result carries.
    /// </summary>
    public enum ReinforcementValueType
    {
        AsTotal
    }
}
