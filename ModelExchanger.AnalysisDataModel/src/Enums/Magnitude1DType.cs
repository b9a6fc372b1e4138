namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Kind of a 1D result magnitude.
    /// </summary>
    public enum Magnitude1DType
    {
        Deformation,
        InternalForces,
        ReinforcementDesign
    }
}
