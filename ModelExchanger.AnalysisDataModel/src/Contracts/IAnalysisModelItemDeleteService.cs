using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Contracts
{
    /// <summary>
    /// Removes objects from a model together with the objects that depend on them.
    /// </summary>
    public interface IAnalysisModelItemDeleteService
    {
        void CascadingRemoveItemFromModel(AnalysisModel model, IAnalysisObject item);
    }
}
