namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Behaviour of a 1D member.
    /// </summary>
    public enum CurveBehaviour
    {
        Standard
    }
}
