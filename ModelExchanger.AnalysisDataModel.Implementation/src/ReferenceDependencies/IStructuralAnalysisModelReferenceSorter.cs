/*
 * Declares an ordering of structural analysis objects that takes and returns read-only collections
 * of them.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies
{
    using System.Collections.Generic;

    public interface IStructuralAnalysisModelReferenceSorter
    {
        IReadOnlyCollection<IStructuralAnalysisObject> Sort(IReadOnlyCollection<IStructuralAnalysisObject> objects);
    }
}
