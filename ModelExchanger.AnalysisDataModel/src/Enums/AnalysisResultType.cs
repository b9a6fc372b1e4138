namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Kind of an analysis result.
    /// </summary>
    public enum AnalysisResultType
    {
        InternalForce1D,
        InternalForce2D
    }
}
