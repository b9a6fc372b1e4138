/*
 * Wraps an AnalysisModel with an Id lookup and a list of Ids in the model's enumeration order,
 * both filled once in the constructor. Later changes to the model are not reflected in them.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Change
{
    using System;
    using System.Collections.Generic;
    using GarveNor.CodeContracts;
    using Models;

    public class AnalysisModelWithAdmInfo
    {
        public Models.AnalysisModel Model { get; }
        public IDictionary<Guid, IAnalysisObject> AnalyticDataModelIds { get; } = new Dictionary<Guid, IAnalysisObject>();
        public IList<Guid> AnalyticDataModelIdsInCorrectOrder { get; } = new List<Guid>();
        
        public AnalysisModelWithAdmInfo(AnalysisModel model)
        {
            Model = Guard.IsNotNull(model, nameof(model));
            foreach (var item in Model)
            {
                // Each item is guarded for null and for an empty Id. Dictionary.Add throws on a
                // second object with the same Id, so the order list never gets duplicates.
                Guard.IsNotNull(item, nameof(item));
                Guard.IsNotEmpty(item.Id, nameof(item.Id));
                AnalyticDataModelIds.Add(item.Id, item);
                AnalyticDataModelIdsInCorrectOrder.Add(item.Id);
            }
        }

        public bool ContainsAdmId(Guid admId)
        {
            return AnalyticDataModelIds.ContainsKey(admId);
        }

        public IAnalysisObject GetItemForAdmId(Guid admId)
        {
            // An unknown id gives null rather than an exception.
            if (!ContainsAdmId(admId))
            {
                return null;
            }

            return AnalyticDataModelIds[admId];
        }
    }
}
