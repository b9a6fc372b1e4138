/*
 * Declares typed access to a model that enumerates analysis objects: filtering by type, either
 * generically or by a runtime Type, adding with a ValidationState, deleting, and lookup by Guid.
 * TModel is contravariant, so a repository for a base model type also serves derived model types.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Repositories
{
    using System;
    using System.Collections.Generic;
    using Enums;

    public interface IAnalysisModelRepositoryBase<TAnalysisObjectBase, in TModel>
        where TAnalysisObjectBase : IAnalysisObject
        where TModel : IEnumerable<TAnalysisObjectBase>
    {
        IReadOnlyList<TObject> OfType<TObject>(TModel model)
            where TObject : TAnalysisObjectBase;

        IReadOnlyList<TAnalysisObjectBase> OfType(TModel model, Type analysisObjectType);

        void Add(TModel model, TAnalysisObjectBase item, ValidationState validationState);

        void Delete(TModel model, TAnalysisObjectBase item);

        TAnalysisObjectBase GetById(TModel model, Guid id);
    }
}
