using System;
using ModelExchanger.AnalysisDataModel.Comparison;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Contracts
{
    /// <summary>
    /// Compares two models by object Id: which objects of the second are new, which of the first are deleted and
    /// which have changed.
    /// </summary>
    public interface IAnalysisModelComparisonService
    {
        AnalysisModelComparison Compare(AnalysisModel first, AnalysisModel second);

        /// <summary>
        /// Compares the models, leaving out objects of the given types.
        /// </summary>
        AnalysisModelComparison Compare(AnalysisModel first, AnalysisModel second, params Type[] typesToSkip);
    }
}
