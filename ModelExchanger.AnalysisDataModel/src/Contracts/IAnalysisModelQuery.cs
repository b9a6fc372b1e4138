using System;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Contracts
{
    /// <summary>
    /// Looks up objects of an <see cref="AnalysisModel"/>.
    /// </summary>
    public interface IAnalysisModelQuery
    {
        /// <summary>
        /// Whether another object of the model refers to the given one.
        /// </summary>
        bool IsReferencedByOtherObjects(AnalysisModel model, IAnalysisObject analysisObject);

        /// <summary>
        /// Gets the object with the given Id, or null when the model has none.
        /// </summary>
        IAnalysisObject GetById(AnalysisModel model, Guid id);
    }
}
