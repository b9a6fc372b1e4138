/*
 * Adds lookups by type and name for objects that carry a name. One overload is generic and returns
 * TObject; the other takes a runtime Type and returns IStructuralAnalysisObject.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Repositories
{
    using System;
    using System.Collections.Generic;
    using GarveNor;

    public interface IAnalysisModelWithNamingRepository<TAnalysisObject, in TModel> : IAnalysisModelRepositoryBase<TAnalysisObject, TModel>
        where TAnalysisObject : IAnalysisObject, IHasName
        where TModel : IEnumerable<TAnalysisObject>
    {
        TObject OfTypeAndName<TObject>(TModel model, string name)
            where TObject : TAnalysisObject;

        IStructuralAnalysisObject OfTypeAndName(Type objectType, TModel model, string name);
    }
}
