namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Extent of a force on a beam.
    /// </summary>
    public enum ExtentOfForceOnBeam
    {
        Full,
        UntilTheEnd
    }
}
