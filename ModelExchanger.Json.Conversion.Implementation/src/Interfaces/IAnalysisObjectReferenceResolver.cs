/*
 * Declares a store of analysis objects grouped by type, where objects are added and later looked
 * up by Guid id or by name.
 */
using JetBrains.Annotations;
using ModelExchanger.AnalysisDataModel;
using System;

namespace ModelExchanger.Json.Conversion.Implementation.Interfaces
{
    public interface IAnalysisObjectReferenceResolver
    {
        void AddReferenceObject(Type type, IAnalysisObject obj);

        IAnalysisObject GetReferenceObjectById(Type type, [NotNull] Guid id);

        IAnalysisObject GetReferenceObjectByName(Type type, [NotNull] string name);
    }
}
