namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Shape of a 2D member.
    /// </summary>
    public enum Member2DShape
    {
        Undefined
    }
}
