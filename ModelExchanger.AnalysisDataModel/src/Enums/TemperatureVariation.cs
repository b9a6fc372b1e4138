namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Variation of a temperature load over the section.
    /// </summary>
    public enum TemperatureVariation
    {
        Constant,
        Linear
    }
}
