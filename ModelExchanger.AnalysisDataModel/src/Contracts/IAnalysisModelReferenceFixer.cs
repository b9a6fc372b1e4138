using System;
using System.Collections.Generic;

namespace ModelExchanger.AnalysisDataModel.Contracts
{
    /// <summary>
    /// Points the references of analysis objects at the objects of a model with the same Ids.
    /// </summary>
    public interface IAnalysisModelReferenceFixer
    {
        /// <summary>
        /// Replaces each reference of the items with the object the getter returns for its Id.
        /// </summary>
        /// <returns>False when there is nothing to fix or no getter.</returns>
        bool FixReferences(IReadOnlyCollection<IAnalysisObject> items, Func<Guid, IAnalysisObject> coreModelItemGetterFunc);
    }
}
