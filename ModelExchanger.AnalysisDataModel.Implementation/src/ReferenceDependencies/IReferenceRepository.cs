/*
 * Declares bookkeeping of references between object ids within a StructuralAnalysisModel. It
 * covers queries in both directions, yes/no checks, and adding, removing or clearing links, where
 * each link runs from one id to another. Every call names the model it applies to.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies
{
    using System;
    using System.Collections.Generic;
    using Models;

    public interface IReferenceRepository
    {
        IReadOnlyCollection<Guid> GetReferences(StructuralAnalysisModel model, Guid objectId);
        IReadOnlyCollection<Guid> GetObjectsReferredBy(StructuralAnalysisModel model, Guid objectId);
        bool HasReferences(StructuralAnalysisModel model, Guid objectId);
        bool IsReferenced(StructuralAnalysisModel model, Guid objectId);
        void AddReference(StructuralAnalysisModel model, Guid fromId, Guid toId);
        void RemoveReference(StructuralAnalysisModel model, Guid fromId, Guid toId);
        void ClearReferences(StructuralAnalysisModel model, Guid objectId);
    }
}
