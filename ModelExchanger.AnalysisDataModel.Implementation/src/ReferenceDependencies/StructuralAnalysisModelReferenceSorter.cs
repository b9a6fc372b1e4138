/*
 * Puts structural objects into buckets by the dependency level of their exact runtime type, then
 * joins the buckets in level order. Objects at lower levels therefore come first, and objects at
 * the same level keep their input order.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;

namespace ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies
{
  public class StructuralAnalysisModelReferenceSorter : IStructuralAnalysisModelReferenceSorter
  {
    private readonly IStructuralAnalysisObjectReferenceOrderRetriever analysisObjectOrderIndexRetriever;

    public StructuralAnalysisModelReferenceSorter(IStructuralAnalysisObjectReferenceOrderRetriever analysisObjectOrderIndexRetriever)
    {
      this.analysisObjectOrderIndexRetriever = Guard.IsNotNull(analysisObjectOrderIndexRetriever, "analysisObjectOrderIndexRetriever");
    }

    public IReadOnlyCollection<IStructuralAnalysisObject> Sort(IReadOnlyCollection<IStructuralAnalysisObject> objects)
    {
      Guard.IsNotNull(objects, "objects");
      IReadOnlyDictionary<System.Type, int> dependencyIndexes = analysisObjectOrderIndexRetriever.GetDependencyIndexes();
      // One bucket is made per mapped type, which is never fewer than the number of distinct
      // levels. Surplus buckets stay empty and add nothing to the output.
      int num = dependencyIndexes.Values.Count();
      List<IStructuralAnalysisObject>[] array = new List<IStructuralAnalysisObject>[num];
      for (int i = 0; i < array.Length; i++)
      {
        array[i] = new List<IStructuralAnalysisObject>();
      }
      foreach (IStructuralAnalysisObject @object in objects)
      {
        // An object whose exact type is not in the map makes the indexer throw
        // KeyNotFoundException.
        array[dependencyIndexes[@object.GetType()]].Add(@object);
      }
      return array.SelectMany((List<IStructuralAnalysisObject> x) => x).ToArray();
    }
  }
}
