using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Contracts
{
    /// <summary>
    /// Copies analysis objects from one model into another.
    /// </summary>
    public interface IAnalysisModelCopyService
    {
        /// <summary>
        /// Adds to the destination every object of the source whose Id it does not hold yet.
        /// </summary>
        void CopyRightOuter(AnalysisModel source, AnalysisModel destination);
    }
}
