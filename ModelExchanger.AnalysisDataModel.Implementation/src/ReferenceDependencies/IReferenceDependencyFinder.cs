/*
 * Declares two lookups: a list of types for a given type, and ReferenceInfo entries for a
 * structural analysis object.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies
{
    using System;
    using System.Collections.Generic;

    public interface IReferenceDependencyFinder
    {
        IReadOnlyList<Type> GetDependenciesFor(Type type);
        IReadOnlyList<ReferenceInfo> GetReferenceInfoListFor(IStructuralAnalysisObject structuralAnalysisObject);
    }
}
