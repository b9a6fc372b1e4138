namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Whether an import stops on an invalid model or returns it with its validation results.
    /// </summary>
    public enum AnalysisModelImportValidity
    {
        ThrowExceptionForInvalidModel,
        AllowInvalidModel
    }
}
