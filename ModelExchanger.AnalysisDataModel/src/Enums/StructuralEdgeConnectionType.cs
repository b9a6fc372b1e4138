namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Element an edge connection lies on.
    /// </summary>
    public enum StructuralEdgeConnectionType
    {
        OnEdge,
        OnOpeningEdge,
        OnSubregionEdge,
        OnInternalEdge
    }
}
