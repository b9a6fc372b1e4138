/*
 * Declares a single query returning a read-only list of Type values.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies
{
    using System;
    using System.Collections.Generic;

    public interface IObjectTypesFinder
    {
        IReadOnlyList<Type> GetAll();
    }
}
