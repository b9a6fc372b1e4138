namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Alignment of a 2D member.
    /// </summary>
    public enum Member2DAlignment
    {
        Centre,
        Top,
        Bottom
    }
}
