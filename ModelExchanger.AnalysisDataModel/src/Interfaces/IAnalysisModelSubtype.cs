namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Marks a value type of the analysis model that is held by an analysis object rather than by
    /// the model itself.
    /// </summary>
    public interface IAnalysisModelSubtype
    {
    }
}
