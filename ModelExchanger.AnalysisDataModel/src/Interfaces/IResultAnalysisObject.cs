using GarveNor;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Object that has a result in the Final Model.
    /// </summary>
    public interface IResultAnalysisObject : IAnalysisObject, IHasIdName
    {
        /// <summary>
        /// Gets the load case that is related with the result.
        /// </summary>
        public StructuralLoadCase LoadCase { get; }

        /// <summary>
        /// Gets the load combination that is related with the result.
        /// </summary>
        public StructuralLoadCombination LoadCombination { get; }

        /// <summary>
        /// Gets the type of this result.
        /// </summary>
        public AnalysisResultType TypeOfResult { get; }
    }
}
