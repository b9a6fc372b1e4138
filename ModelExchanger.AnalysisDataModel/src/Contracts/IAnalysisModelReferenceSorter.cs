using System.Collections.Generic;

namespace ModelExchanger.AnalysisDataModel.Contracts
{
    /// <summary>
    /// Orders analysis objects so that every object comes after the objects it refers to.
    /// </summary>
    public interface IAnalysisModelReferenceSorter
    {
        /// <summary>
        /// Sorts the objects: structural objects in dependency order, then all others.
        /// </summary>
        IReadOnlyCollection<IAnalysisObject> Sort(IReadOnlyCollection<IAnalysisObject> objects);
    }
}
