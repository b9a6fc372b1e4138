namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Alignment of a rib.
    /// </summary>
    public enum RibAlignment
    {
        Centre
    }
}
