namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Whether the effective widths of a rib are lengths or numbers of thicknesses.
    /// </summary>
    public enum RibWidth
    {
        Width,
        NumberOfThickness
    }
}
