namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Distribution of the thickness of a 2D member.
    /// </summary>
    public enum SurfaceDistributionVarying
    {
        Constant,
        GlobalX,
        GlobalY,
        GlobalZ,
        LocalX,
        LocalY,
        Radial,
        DirectionXY
    }
}
