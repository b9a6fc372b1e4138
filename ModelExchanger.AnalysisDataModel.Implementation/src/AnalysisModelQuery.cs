/*
 * Answers two lookups against an analysis model. The first is whether an object is referenced by
 * others: this is asked of the reference repository with the model's structural part, and only for
 * structural analysis objects. The second fetches an object by id, which passes the IsNotEmpty
 * contract and is then delegated to the model repository.
 */
using System;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Implementation.Repositories;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies;
using GarveNor.CodeContracts;

namespace ModelExchanger.AnalysisDataModel.Implementation
{
	public sealed class AnalysisModelQuery : IAnalysisModelQuery
	{
		private readonly IReferenceRepository referenceRepository;

		private readonly IAnalysisModelRepository repository;

		public AnalysisModelQuery(IAnalysisModelRepository repository, IReferenceRepository referenceRepository)
		{
			this.referenceRepository = referenceRepository;
			this.repository = repository.IsNotNull(nameof(repository));
		}

		public bool IsReferencedByOtherObjects(AnalysisModel model, IAnalysisObject analysisObject)
		{
			model.IsNotNull(nameof(model));
			analysisObject.IsNotNull(nameof(analysisObject));

			// Objects that are not structural return false without consulting the reference
			// repository.
			return analysisObject is IStructuralAnalysisObject 
				&& referenceRepository.IsReferenced(model.StructuralAnalysisModel, analysisObject.Id);
		}

		public IAnalysisObject GetById(AnalysisModel model, Guid id)
		{
			model.IsNotNull(nameof(model));
			id.IsNotEmpty(nameof(id));

			return repository.GetById(model, id);
		}
	}
}
