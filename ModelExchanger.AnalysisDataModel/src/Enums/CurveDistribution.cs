namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Distribution of a line load along its length.
    /// </summary>
    public enum CurveDistribution
    {
        Uniform,
        Trapezoidal
    }
}
