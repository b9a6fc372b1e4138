/*
 * Declares mapping in both directions between analysis objects and BimPlus objects; each direction
 * takes a read-only collection and a skipResults flag and returns a read-only list.
 */
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.BimPlus.DataAccess.Models;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.Conversion.Implementation
{
    public interface IAnalysisModelMapper
    {
        IReadOnlyList<IBimPlusObject> MapToBimPlusObjects(IReadOnlyCollection<IAnalysisObject> inputList,
            bool skipResults);
        IReadOnlyList<IAnalysisObject> MapToAnalysisObjects(IReadOnlyCollection<IBimPlusObject> inputList,
            bool skipResults);
    }
}
