namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Action type of a load case.
    /// </summary>
    public enum ActionType
    {
        Permanent,
        Variable,
        Accidental
    }
}
