/*
 * Declares an internal step that applies a ReferenceInfo and resolves ids to objects through the
 * supplied lookup function.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies
{
    using System;

    internal interface IReferenceSetter
    {
        void SetReferences(ReferenceInfo referenceInfo, Func<Guid, IAnalysisObject> coreModelItemGetterFunc);
    }
}
