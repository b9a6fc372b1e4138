namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Whether a load acts on the length or on the projection of an element.
    /// </summary>
    public enum Location
    {
        Length,
        Projection
    }
}
