/*
 * Compares two analysis models by object Id and returns which objects to update, create and
 * delete. Both models are wrapped in AnalysisModelWithAdmInfo, and the preparator builds a
 * combined id list. That list is then narrowed in three steps in a fixed order: ids in both models
 * go to Update, ids only in the new model go to Create, and whatever is left goes to Delete. Each
 * step must receive the ids the previous step did not take.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Change
{
    using GarveNor.CodeContracts;
    using Contracts;
    using Models;
    using ModelExchanger.AnalysisDataModel.Change;

    public class AnalysisModelChangeService : IAnalysisModelChangeService
    {
        private readonly IAnalysisModelChangePreparator _changePreparator;

        public AnalysisModelChangeService(IAnalysisModelChangePreparator changePreparator)
        {
            _changePreparator = Guard.IsNotNull(changePreparator, nameof(changePreparator));
        }
        
        public AnalysisModelForChange PrepareAnalysisModelForChange(AnalysisModel modelActual, AnalysisModel modelNew)
        {
            var toReturn = new AnalysisModelForChange();
            // If either model is null, Update, Create and Delete keep whatever a new
            // AnalysisModelForChange holds.
            if (modelActual == null || modelNew == null)
            {
                return toReturn;
            }

            var modelActualWithAdmInfo = new AnalysisModelWithAdmInfo(modelActual);
            var modelNewWithAdmInfo = new AnalysisModelWithAdmInfo(modelNew);

            var admIdsForProccesed = _changePreparator.PrepareAnalyticalDataModelIds(modelActualWithAdmInfo, modelNewWithAdmInfo);
            var data = _changePreparator.GetObjectsWithSameIdInBothModels(admIdsForProccesed, modelActualWithAdmInfo, modelNewWithAdmInfo);
            // Update holds the new model's objects, not the current ones.
            toReturn.Update = data.Model;
            admIdsForProccesed = data.AdmIdsForProccesed;

            data = _changePreparator.GetObjectsWithIdOnlyInNewModel(admIdsForProccesed, modelActualWithAdmInfo, modelNewWithAdmInfo);
            toReturn.Create = data.Model;
            admIdsForProccesed = data.AdmIdsForProccesed;

            // For current [A, B] and new [B, C], the result is Update {new B}, Create {C} and
            // Delete {current A}.
            toReturn.Delete = _changePreparator.GetAllObjectsWithIdsInModel(admIdsForProccesed, modelActualWithAdmInfo);
            
            return toReturn;
        }
    }
}
