namespace ModelExchanger.AnalysisDataModel.Implementation.Repositories
{
    using ModelExchanger.AnalysisDataModel.Interfaces;
    using ModelExchanger.AnalysisDataModel.Models;

    /// <summary>
    /// Repository over the results part of a model.
    /// </summary>
    public interface IResultsAnalysisModelRepository : IAnalysisModelRepositoryBase<IResultAnalysisObject, ResultsAnalysisModel>
    {
    }
}
