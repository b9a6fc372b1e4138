using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Example
{
    /// <summary>Defines that the class provides and example.</summary>
    public interface IExample
    {
        /// <summary>Adds the example and related objects to the specified model.</summary>
        /// <param name="model">The model.</param>
        /// <param name="analysisModelService">The model service.</param>
        void AddToModel(AnalysisModel model, IAnalysisModelService analysisModelService);
    }
}
