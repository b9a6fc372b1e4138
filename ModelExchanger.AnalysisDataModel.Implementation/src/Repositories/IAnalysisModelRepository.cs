namespace ModelExchanger.AnalysisDataModel.Implementation.Repositories
{
    using ModelExchanger.AnalysisDataModel.Models;

    /// <summary>
    /// Repository over a whole analysis model: structural, results and information objects.
    /// </summary>
    public interface IAnalysisModelRepository : IAnalysisModelRepositoryBase<IAnalysisObject, AnalysisModel>
    {
    }
}
