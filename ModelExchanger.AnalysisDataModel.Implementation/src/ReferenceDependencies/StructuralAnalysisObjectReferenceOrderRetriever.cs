/*
 * Gives each structural object type a dependency level that is one above the highest level among
 * its dependencies. A type with no dependencies gets level 0. GetDependencyIndexes walks every
 * type from the finder, and ProcessType recurses depth-first into each type's dependencies. Each
 * type is stored in the set for its level in typeDependencyLevels, and the sets are flattened into
 * a map from type to level at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Contracts;

namespace ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies
{
  public class StructuralAnalysisObjectReferenceOrderRetriever : IStructuralAnalysisObjectReferenceOrderRetriever
  {
    private readonly IReferenceDependencyFinder dependencyForObjectsService;

    private readonly IObjectTypesFinder objectFinder;

    public StructuralAnalysisObjectReferenceOrderRetriever(IObjectTypesFinder objectFinder, IReferenceDependencyFinder dependencyForObjectsService)
    {
      this.objectFinder = Guard.IsNotNull(objectFinder, "objectFinder");
      this.dependencyForObjectsService = Guard.IsNotNull(dependencyForObjectsService, "dependencyForObjectsService");
    }

    public IReadOnlyDictionary<System.Type, int> GetDependencyIndexes()
    {
      IReadOnlyList<System.Type> all = objectFinder.GetAll();
      ISet<System.Type> processedTypes = new HashSet<System.Type>();
      List<ISet<(int, System.Type)>> typeDependencyLevels = new List<ISet<(int, System.Type)>>();
      foreach (System.Type item in all)
      {
        ProcessType(item, processedTypes, typeDependencyLevels);
      }
      // Repeats of the same (level, type) pair collapse inside each HashSet, so every type reaches
      // ToDictionary once per level it was stored at.
      return typeDependencyLevels.SelectMany((ISet<(int, System.Type)> x) => x).ToDictionary(((int, System.Type) x) => x.Item2, ((int, System.Type) x) => x.Item1);
    }

    private static void AddItem(IList<ISet<(int, System.Type)>> typeDependencyLevels, int result, System.Type dependentType)
    {
      // A dependency at level L is added before its dependent asks for level L+1, so result is
      // never more than Count here, and appending a single set is enough.
      if (typeDependencyLevels.Count <= result)
      {
        typeDependencyLevels.Add(new HashSet<(int, System.Type)>());
      }
      typeDependencyLevels[result].Add((result, dependentType));
    }

    private int ProcessType(System.Type structuralObjectType, ISet<System.Type> processedTypes, List<ISet<(int, System.Type)>> typeDependencyLevels)
    {
      int num = 0;
      foreach (System.Type current in dependencyForObjectsService.GetDependenciesFor(structuralObjectType))
      {
        if (processedTypes.Contains(current))
        {
          int num2 = (from tuple in typeDependencyLevels.Select((ISet<(int, System.Type)> elem, int index) => (elem, index))
            where tuple.elem.Any(((int, System.Type) t) => t.Item2 == current)
            select tuple.index).Single();
          num = System.Math.Max(num2, num);
        }
        else
        {
          // For example, if A depends on B and B has no dependencies, B returns 0 and A gets
          // max(0, 0 + 1) = 1.
          num = System.Math.Max(num, ProcessType(current, processedTypes, typeDependencyLevels) + 1);
        }
      }
      AddItem(typeDependencyLevels, num, structuralObjectType);
      return num;
    }
  }
}
