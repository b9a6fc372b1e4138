namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Type of a load action; used as a flexible enum, so other values travel as text.
    /// </summary>
    public enum ActionLoadType
    {
        Standard
    }
}
