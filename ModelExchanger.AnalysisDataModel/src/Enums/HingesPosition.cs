namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Position of the hinges of a rigid link.
    /// </summary>
    public enum HingesPosition
    {
        Null
    }
}
