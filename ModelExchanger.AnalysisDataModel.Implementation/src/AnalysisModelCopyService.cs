/*
 * Copies into a destination model every object of a source model whose id the destination does not
 * yet hold, and leaves objects already in the destination untouched. The sorter first orders the
 * source objects. Then, for each missing one, the reference fixer adjusts it against the
 * destination before the model service adds it.
 */
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Models;
using GarveNor.CodeContracts;

namespace ModelExchanger.AnalysisDataModel.Implementation
{
	internal sealed class AnalysisModelCopyService : IAnalysisModelCopyService
	{
		private readonly IAnalysisModelReferenceSorter sorter;

		private readonly IAnalysisModelService modelService;

		private readonly IAnalysisModelQuery modelQuery;

		private readonly IAnalysisModelReferencesOnItemFixer referenceFixer;

		public AnalysisModelCopyService(IAnalysisModelReferenceSorter sorter,
			IAnalysisModelService modelService,
			IAnalysisModelQuery modelQuery,
			IAnalysisModelReferencesOnItemFixer referenceFixer)
		{
			this.sorter = sorter;
			this.modelService = modelService;
			this.modelQuery = modelQuery;
			this.referenceFixer = referenceFixer;
		}

		public void CopyRightOuter(AnalysisModel source, AnalysisModel destination)
		{
			source.IsNotNull(nameof(source));
			destination.IsNotNull(nameof(destination));

			// Objects are visited in the sorter's per-type index order, so each is added after the
			// objects of types ranked ahead of it.
			var sortedObjects = sorter.Sort(source);

			foreach (var analysisObject in sortedObjects)
			{
				// When both models hold the same id, the destination's object is kept and the
				// source object is skipped.
				if (modelQuery.GetById(destination, analysisObject.Id) == null)
				{
					referenceFixer.FixReferences(destination, analysisObject);
					modelService.AddItemToModel(destination, analysisObject);
				}
			}
		}
	}
}
