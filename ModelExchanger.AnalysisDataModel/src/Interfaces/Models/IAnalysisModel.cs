using System.Collections.Generic;

namespace ModelExchanger.AnalysisDataModel.Interfaces.Models
{
    /// <summary>
    /// A model: a read-only collection of the analysis objects it holds.
    /// </summary>
    /// <typeparam name="TAnalysisObject">The kind of analysis objects held.</typeparam>
    public interface IAnalysisModel<out TAnalysisObject> : IReadOnlyCollection<TAnalysisObject>
    {
    }
}
