using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Contracts
{
    /// <summary>
    /// Converts the results of a model to their analysis form.
    /// </summary>
    public interface IAnalysisModelResultsConversionService
    {
        void Convert(AnalysisModel source);
    }
}
