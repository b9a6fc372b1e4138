/*
 * Reports objects that exist in both models but differ, and nests the deleted-object comparison
 * (with whatever that one nests) under the Updated result. That comparison runs first, and its New
 * and Deleted key sets are used to narrow both models to the ids they share. Objects of skipped
 * types are dropped from both models as well. Each remaining object of the first model is then
 * compared with the object that has the same id in the second model. The first model's instance is
 * recorded whenever the two differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Comparison;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Implementation.Comparison
{
  public sealed class AnalysisModelComparisonServiceForUpdatedObjects : IAnalysisModelComparisonService
  {
    private readonly IAnalysisModelComparisonService analysisModelComparisonServiceForDeletedObjects;

    public AnalysisModelComparisonServiceForUpdatedObjects(IAnalysisModelComparisonService analysisModelComparisonServiceForDeletedObjects)
    {
      this.analysisModelComparisonServiceForDeletedObjects = Guard.IsNotNull(analysisModelComparisonServiceForDeletedObjects, "analysisModelComparisonServiceForDeletedObjects");
    }

    public AnalysisModelComparison Compare(AnalysisModel first, AnalysisModel second)
    {
      return Compare(first, second, new Type[0]);
    }

    public AnalysisModelComparison Compare(AnalysisModel first, AnalysisModel second, params Type[] typesToSkip)
    {
      Guard.IsNotNull(first, "first");
      Guard.IsNotNull(second, "second");
      AnalysisModelComparison compareDeletedObjects = analysisModelComparisonServiceForDeletedObjects.Compare(first, second, typesToSkip);
      // Excluding both key sets removes ids that exist in only one model. After that, each id kept
      // from first is expected to be in objects2 as well.
      Dictionary<Guid, IAnalysisObject> objects = GetObjects(first, compareDeletedObjects.New.Keys, compareDeletedObjects.Deleted.Keys, typesToSkip);
      Dictionary<Guid, IAnalysisObject> objects2 = GetObjects(second, compareDeletedObjects.New.Keys, compareDeletedObjects.Deleted.Keys, typesToSkip);
      HashSet<AnalysisModelComparisonEntry> hashSet = new HashSet<AnalysisModelComparisonEntry>();
      foreach (KeyValuePair<Guid, IAnalysisObject> item in objects)
      {
        // The indexer throws KeyNotFoundException if the id is not in objects2. This can happen,
        // for example, when one id has a skipped type in one model but not in the other.
        IAnalysisObject analysisObject = objects2[item.Key];
        // What counts as a change is decided by the Equals implementation of the second model's
        // object type.
        if (!analysisObject.Equals(item.Value))
        {
          hashSet.Add(new AnalysisModelComparisonEntry(item.Value));
        }
      }
      return new AnalysisModelComparison(hashSet, AnalysisModelComparison.AnalysisModelComparisonEntryType.Updated, compareDeletedObjects);
    }

    private Dictionary<Guid, IAnalysisObject> GetObjects(AnalysisModel model, ICollection<Guid> newIds, ICollection<Guid> deletedIds, Type[] typesToSkip)
    {
      // An entry is kept only when its id is in neither collection and its exact runtime type is
      // not being skipped.
      return model.DictionaryById.Where((KeyValuePair<Guid, IAnalysisObject> x) => !newIds.Contains(x.Key) && !deletedIds.Contains(x.Key) && !typesToSkip.Contains(x.Value.GetType())).ToDictionary((KeyValuePair<Guid, IAnalysisObject> x) => x.Key, (KeyValuePair<Guid, IAnalysisObject> y) => y.Value);
    }
  }
}
