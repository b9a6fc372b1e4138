namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Validation state of an object in a model.
    /// </summary>
    public enum ValidationState
    {
        Unknown,
        Pending,
        Valid,
        Invalid
    }
}
