namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Whether positions are given as lengths or as fractions of the length. Relative comes first: a new load spans its member from 0 to 1.
    /// </summary>
    public enum CoordinateDefinition
    {
        Relative,
        Absolute
    }
}
