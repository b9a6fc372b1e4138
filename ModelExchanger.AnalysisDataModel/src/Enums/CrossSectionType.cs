namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Kind of a cross-section.
    /// </summary>
    public enum CrossSectionType
    {
        Parametric,
        Compound,
        Manufactured,
        Combination,
        General
    }
}
