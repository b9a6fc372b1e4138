namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Alignment of a 1D member (or of a segment) to its system line.
    /// </summary>
    public enum CurveAlignment
    {
        Centre,
        TopCenter,
        LeftBackTuned,
        BothEndsTuned,
        RightFrontTuned
    }
}
