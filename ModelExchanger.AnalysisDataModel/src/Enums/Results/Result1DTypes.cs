namespace ModelExchanger.AnalysisDataModel.Enums.Results
{
    /// <summary>
    /// Kind of a 1D result.
    /// </summary>
    public enum Result1DTypes
    {
        Deformation,
        InternalForces,
        ReinforcementDesign
    }
}
