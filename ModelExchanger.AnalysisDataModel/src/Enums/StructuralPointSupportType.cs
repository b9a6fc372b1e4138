namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Element a point support sits on.
    /// </summary>
    public enum StructuralPointSupportType
    {
        InNode,
        OnBeam
    }
}
