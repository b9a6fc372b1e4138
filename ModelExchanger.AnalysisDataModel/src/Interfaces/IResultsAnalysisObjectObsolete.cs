namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Marks the result records of the older result classes; they are not referenced as dependencies of other objects.
    /// </summary>
    public interface IResultsAnalysisObjectObsolete : IResultsAnalysisObject
    {
    }
}
