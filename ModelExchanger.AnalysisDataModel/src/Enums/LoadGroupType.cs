namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Type of a load group.
    /// </summary>
    public enum LoadGroupType
    {
        Permanent,
        Variable,
        Accidental,
        Seismic
    }
}
