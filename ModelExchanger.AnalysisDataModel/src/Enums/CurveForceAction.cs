namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Element a line action acts on.
    /// </summary>
    public enum CurveForceAction
    {
        Beam,
        Rib,
        Edge,
        SubregionEdge,
        OpeningEdge
    }
}
