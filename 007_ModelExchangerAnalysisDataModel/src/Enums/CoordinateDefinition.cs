namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Whether positions are given as lengths or as fractions of the length.
    /// </summary>
    public enum CoordinateDefinition
    {
        Absolute,
        Relative
    }
}
