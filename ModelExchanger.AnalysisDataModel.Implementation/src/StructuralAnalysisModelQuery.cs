/*
 * Thin query layer over the structural repository: it checks its arguments and delegates lookups
 * by type, and by type and name, to that repository.
 */
using System.Collections.Generic;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Implementation.Repositories;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Implementation
{
	public class StructuralAnalysisModelQuery : IStructuralAnalysisModelQuery
	{
		private readonly IStructuralAnalysisModelRepository repository;

		public StructuralAnalysisModelQuery(IStructuralAnalysisModelRepository repository)
		{
			this.repository = repository.IsNotNull(nameof(repository));
		}

		public IReadOnlyList<TStructuralAnalysisObject> OfType<TStructuralAnalysisObject>(
			StructuralAnalysisModel model) where TStructuralAnalysisObject : IStructuralAnalysisObject
		{
			model.IsNotNull(nameof(model));

			return repository.OfType<TStructuralAnalysisObject>(model);
		}

		public TStructuralAnalysisObject OfTypeWithName<TStructuralAnalysisObject>(StructuralAnalysisModel model,
			string name)
			where TStructuralAnalysisObject : IStructuralAnalysisObject
		{
			model.IsNotNull(nameof(model));
			// The name must not be null or blank; what comes back when nothing matches depends on
			// the repository.
			name.IsNotNullOrWhiteSpace(nameof(name));

			return repository.OfTypeAndName<TStructuralAnalysisObject>(model, name);
		}
	}
}
