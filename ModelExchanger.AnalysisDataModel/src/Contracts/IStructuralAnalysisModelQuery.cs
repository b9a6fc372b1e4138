using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Contracts
{
    /// <summary>
    /// Looks up objects of a <see cref="StructuralAnalysisModel"/> by type and name.
    /// </summary>
    public interface IStructuralAnalysisModelQuery
    {
        /// <summary>
        /// Gets the objects of the given type.
        /// </summary>
        IReadOnlyList<TStructuralAnalysisObject> OfType<TStructuralAnalysisObject>(StructuralAnalysisModel model)
            where TStructuralAnalysisObject : IStructuralAnalysisObject;

        /// <summary>
        /// Gets the object of the given type with the given name.
        /// </summary>
        TStructuralAnalysisObject OfTypeWithName<TStructuralAnalysisObject>(StructuralAnalysisModel model, string name)
            where TStructuralAnalysisObject : IStructuralAnalysisObject;
    }
}
