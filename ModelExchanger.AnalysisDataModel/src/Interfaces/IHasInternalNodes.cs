/*
 * Gives an analysis object with an id and name a list of internal point connections.
 */
using GarveNor;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using System.Collections.Generic;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    public interface IHasInternalNodes : IAnalysisObject, IHasIdName
    {
        IReadOnlyList<StructuralPointConnection> InternalNodes { get; set; }
    }
}
