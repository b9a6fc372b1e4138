/*
 * Orders objects so that structural ones come first, grouped by the per-type index the retriever
 * supplies (lowest index first), followed by non-structural objects in their original order.
 * Within one index, input order is kept. Example: types A→0 and B→1 with input [b1, n, a1, b2],
 * where n is non-structural, give [a1, b1, b2, n].
 */
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies;
using GarveNor.CodeContracts;

namespace ModelExchanger.AnalysisDataModel.Implementation
{
	public class AnalysisModelReferenceSorter:IAnalysisModelReferenceSorter
	{
		private readonly IStructuralAnalysisObjectReferenceOrderRetriever analysisObjectOrderIndexRetriever;

		public AnalysisModelReferenceSorter(IStructuralAnalysisObjectReferenceOrderRetriever analysisObjectOrderIndexRetriever)
		{
			this.analysisObjectOrderIndexRetriever = analysisObjectOrderIndexRetriever.IsNotNull(nameof(analysisObjectOrderIndexRetriever));
		}

		public IReadOnlyCollection<IAnalysisObject> Sort(IReadOnlyCollection<IAnalysisObject> objects)
		{
			objects.IsNotNull(nameof(objects));

			var dependencyIndexesForDifferentTypes = analysisObjectOrderIndexRetriever.GetDependencyIndexes();
			// The bucket count equals the number of index values, so indexes must run from 0 to
			// count−1; an index outside that range throws when used below.
			var numberOfDifferentTypes = dependencyIndexesForDifferentTypes.Values.Count();
			var sortedAnalysisObjects = new List<IAnalysisObject>[numberOfDifferentTypes];

			for (var i = 0; i < sortedAnalysisObjects.Length; i++)
			{
				sortedAnalysisObjects[i] = new List<IAnalysisObject>();
			}

			var sortedNonStructural =
				objects.Where(x => !typeof(IStructuralAnalysisObject).IsAssignableFrom(x.GetType())).ToList();

			// Except yields distinct elements, so a structural object appearing twice (by its
			// equality) is kept once, while repeated non-structural objects stay.
			var structuralAnalysisObjects = objects.Except(sortedNonStructural).ToList();

			foreach (var analysisObject in structuralAnalysisObjects)
			{
				// The lookup uses the exact runtime type, so a structural type absent from the
				// dictionary throws KeyNotFoundException.
				sortedAnalysisObjects[dependencyIndexesForDifferentTypes[analysisObject.GetType()]]
					.Add(analysisObject);
			}

			var sortedStructuralObjects =
				sortedAnalysisObjects.SelectMany(x => x)
					.ToArray();

			return sortedStructuralObjects.Concat(sortedNonStructural).ToList();
		}
	}
}
