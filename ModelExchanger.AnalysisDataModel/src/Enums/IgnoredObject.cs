namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Kinds of objects left out of a model.
    /// </summary>
    public enum IgnoredObject
    {
        Members1D,
        Nodes
    }
}
