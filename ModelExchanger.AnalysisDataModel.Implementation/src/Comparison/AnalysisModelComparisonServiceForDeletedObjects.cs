/*
 * Finds objects whose ids are in the first model but not in the second, and reports them as
 * Deleted. The injected comparison is run first with the same skip list, and its result is nested
 * inside the returned one. The caller therefore gets the deleted entries together with whatever
 * that inner comparison found.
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
  public sealed class AnalysisModelComparisonServiceForDeletedObjects : IAnalysisModelComparisonService
  {
    private readonly IAnalysisModelComparisonService analysisModelComparisonServiceForNewObjects;

    public AnalysisModelComparisonServiceForDeletedObjects(IAnalysisModelComparisonService analysisModelComparisonServiceForNewObjects)
    {
      this.analysisModelComparisonServiceForNewObjects = Guard.IsNotNull(analysisModelComparisonServiceForNewObjects, "analysisModelComparisonServiceForNewObjects");
    }

    public AnalysisModelComparison Compare(AnalysisModel first, AnalysisModel second)
    {
      // An empty skip list means objects of every type are compared.
      return Compare(first, second, new Type[0]);
    }

    public AnalysisModelComparison Compare(AnalysisModel first, AnalysisModel second, params Type[] typesToSkip)
    {
      Guard.IsNotNull(first, "first");
      Guard.IsNotNull(second, "second");
      AnalysisModelComparison compareNewObjects = analysisModelComparisonServiceForNewObjects.Compare(first, second, typesToSkip);
      HashSet<AnalysisModelComparisonEntry> hashSet = new HashSet<AnalysisModelComparisonEntry>();
      foreach (IAnalysisObject item in first)
      {
        // An object counts as present if its id is present, whatever its data. Skipping uses the
        // exact runtime type, so a subtype of a skipped type is still reported.
        if (!typesToSkip.Contains(item.GetType()) && !second.DictionaryById.ContainsKey(item.Id))
        {
          hashSet.Add(new AnalysisModelComparisonEntry(item));
        }
      }
      return new AnalysisModelComparison(hashSet, AnalysisModelComparison.AnalysisModelComparisonEntryType.Deleted, compareNewObjects);
    }
  }
}
