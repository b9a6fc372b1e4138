namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Boundary condition derived from the translation and rotation constraints of a node.
    /// </summary>
    public enum BoundaryNodeCondition
    {
        Fixed,
        Hinged,
        Sliding,
        Custom,
        Free
    }
}
