/*
 * Lists objects of the second model whose ids are missing from the first model and reports them as
 * New. Objects whose exact runtime type is in typesToSkip are left out. The result holds no nested
 * comparison, so this service can sit at the bottom of a chain of comparisons.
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
  public sealed class AnalysisModelComparisonServiceForNewObjects : IAnalysisModelComparisonService
  {
    public AnalysisModelComparison Compare(AnalysisModel first, AnalysisModel second)
    {
      return Compare(first, second, new Type[0]);
    }

    public AnalysisModelComparison Compare(AnalysisModel first, AnalysisModel second, params Type[] typesToSkip)
    {
      Guard.IsNotNull(first, "first");
      Guard.IsNotNull(second, "second");
      HashSet<AnalysisModelComparisonEntry> hashSet = new HashSet<AnalysisModelComparisonEntry>();
      foreach (IAnalysisObject item in second)
      {
        // The check runs from second to first only. For example, an id found only in second is
        // reported, while an id found only in first is ignored here.
        if (!typesToSkip.Contains(item.GetType()) && !first.DictionaryById.ContainsKey(item.Id))
        {
          hashSet.Add(new AnalysisModelComparisonEntry(item));
        }
      }
      return new AnalysisModelComparison(hashSet, AnalysisModelComparison.AnalysisModelComparisonEntryType.New, null);
    }
  }
}
