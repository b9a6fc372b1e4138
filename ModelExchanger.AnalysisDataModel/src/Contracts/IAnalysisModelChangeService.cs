using ModelExchanger.AnalysisDataModel.Change;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Contracts
{
    /// <summary>
    /// Works out the objects to update, create and delete when a model is replaced by a new one.
    /// </summary>
    public interface IAnalysisModelChangeService
    {
        AnalysisModelForChange PrepareAnalysisModelForChange(AnalysisModel modelActual, AnalysisModel modelNew);
    }
}
