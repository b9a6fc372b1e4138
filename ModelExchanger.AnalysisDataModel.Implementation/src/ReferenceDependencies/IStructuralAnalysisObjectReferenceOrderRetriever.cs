/*
 * Declares a read-only map from object type to an integer index.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies
{
    using System;
    using System.Collections.Generic;

    public interface IStructuralAnalysisObjectReferenceOrderRetriever
    {
        IReadOnlyDictionary<Type, int> GetDependencyIndexes();
    }
}
