namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Axis a moment acts about.
    /// </summary>
    public enum MomentDirection
    {
        X,
        Y,
        Z
    }
}
