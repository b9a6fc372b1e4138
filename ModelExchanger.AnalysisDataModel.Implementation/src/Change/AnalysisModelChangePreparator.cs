/*
 * Splits the ids of a current and a new model into objects to update, create and delete, working
 * on AnalysisModelWithAdmInfo wrappers that index each model's objects by Id.
 * PrepareAnalyticalDataModelIds builds the working id list. Each Get method then takes a list of
 * ids, moves the ones it handles into a fresh AnalysisModel through the model service, and returns
 * the rest for the next step. Null arguments yield empty results rather than exceptions.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Change
{
    using System;
    using System.Collections.Generic;
    using GarveNor.CodeContracts;
    using Contracts;

    public class AnalysisModelChangePreparator : IAnalysisModelChangePreparator
    {
        private readonly IAnalysisModelService _modelService;

        public AnalysisModelChangePreparator(IAnalysisModelService modelService)
        {
            _modelService = Guard.IsNotNull(modelService, nameof(modelService));
        }

        public IList<Guid> PrepareAnalyticalDataModelIds(AnalysisModelWithAdmInfo modelActual, AnalysisModelWithAdmInfo modelNew)
        {
            IList<Guid> iDsList = new List<Guid>();
            // Without a current model the list stays empty, even when the new model has objects.
            if (modelActual == null)
            {
                return iDsList;
            }

            ReadAnalyticalDataModelIds(modelActual, null, iDsList);
            // Current ids come first in model order, followed by the new-model ids that are not in
            // the current one, so no id is repeated. For example, current [A, B] and new [B, C]
            // give [A, B, C].
            ReadAnalyticalDataModelIds(modelNew, admId => !modelActual.ContainsAdmId(admId), iDsList);

            return iDsList;
        }

        public void ReadAnalyticalDataModelIds(AnalysisModelWithAdmInfo source, Func<Guid, bool> additionalCheck, IList<Guid> target)
        {
            // Returns without adding anything when the target or the source's id list is missing,
            // which also covers a null new model.
            if (target == null || source?.AnalyticDataModelIdsInCorrectOrder == null)
            {
                return;
            }

            // A null check copies every id; otherwise only ids the predicate accepts are added.
            // Source order is kept in both cases.
            if (additionalCheck == null)
            {
                foreach (var admId in source.AnalyticDataModelIdsInCorrectOrder)
                {
                    target.Add(admId);
                }
            }
            else
            {
                foreach (var admId in source.AnalyticDataModelIdsInCorrectOrder)
                {
                    if (additionalCheck(admId))
                    {
                        target.Add(admId);
                    }
                }
            }
        }

        /// <summary>
        /// Ids present in both models go into Model, using the new model's object. All other
        /// ids go on in AdmIdsForProccesed, in their original order.
        /// </summary>
        public AnalysisModelChangePreparatorData GetObjectsWithSameIdInBothModels(IList<Guid> admIdsForProccesed, AnalysisModelWithAdmInfo modelActual, AnalysisModelWithAdmInfo modelNew)
        {
            var toReturn = new AnalysisModelChangePreparatorData();
            if (admIdsForProccesed == null || modelActual == null || modelNew == null)
            {
                return toReturn;
            }

            foreach (var admId in admIdsForProccesed)
            {
                // Continuing the example, B is in both models, so the new model's B goes into
                // Model, while A and C are passed on.
                if (modelActual.ContainsAdmId(admId) && modelNew.ContainsAdmId(admId))
                {
                    _modelService.AddItemToModel(toReturn.Model, modelNew.GetItemForAdmId(admId));
                }
                else
                {
                    toReturn.AdmIdsForProccesed.Add(admId);
                }
            }

            return toReturn;
        }

        public AnalysisModelChangePreparatorData GetObjectsWithIdOnlyInNewModel(IList<Guid> admIdsForProccesed, AnalysisModelWithAdmInfo modelActual, AnalysisModelWithAdmInfo modelNew)
        {
            var toReturn = new AnalysisModelChangePreparatorData();
            if (admIdsForProccesed == null || modelActual == null || modelNew == null)
            {
                return toReturn;
            }

            foreach (var admId in admIdsForProccesed)
            {
                // Reads the dictionaries directly, which matches ContainsAdmId. With remaining [A,
                // C], C exists only in the new model and goes into Model, leaving [A].
                if (!modelActual.AnalyticDataModelIds.ContainsKey(admId) && modelNew.AnalyticDataModelIds.ContainsKey(admId))
                {
                    _modelService.AddItemToModel(toReturn.Model, modelNew.AnalyticDataModelIds[admId]);
                }
                else
                {
                    toReturn.AdmIdsForProccesed.Add(admId);
                }
            }

            return toReturn;
        }

        public Models.AnalysisModel GetAllObjectsWithIdsInModel(IList<Guid> admIdsForProccesed, AnalysisModelWithAdmInfo modelActual)
        {
            var toReturn = new Models.AnalysisModel();
            if (admIdsForProccesed == null || modelActual == null)
            {
                return toReturn;
            }

            foreach (var admId in admIdsForProccesed)
            {
                // Ids missing from the current model give null and are skipped. With [A], the
                // result holds the current model's A.
                var item = modelActual.GetItemForAdmId(admId);
                if (item != null)
                {
                    _modelService.AddItemToModel(toReturn, item);
                }
            }

            return toReturn;
        }
    }
}
