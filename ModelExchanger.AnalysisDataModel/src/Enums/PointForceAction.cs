namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Element a point action acts on.
    /// </summary>
    public enum PointForceAction
    {
        OnNode,
        OnBeam
    }
}
