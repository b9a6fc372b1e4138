/*
 * Declares the steps AnalysisModelChangeService runs: build the ordered id list from both models,
 * take the ids present in both, take the ids only in the new model, and collect the rest from the
 * current model. Each selection step returns its leftover ids for the next step.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Change
{
    using System;
    using System.Collections.Generic;

    public interface IAnalysisModelChangePreparator
    {
        IList<Guid> PrepareAnalyticalDataModelIds(AnalysisModelWithAdmInfo modelActual, AnalysisModelWithAdmInfo modelNew);
        AnalysisModelChangePreparatorData GetObjectsWithSameIdInBothModels(IList<Guid> admIdsForProccesed, AnalysisModelWithAdmInfo modelActual, AnalysisModelWithAdmInfo modelNew);
        AnalysisModelChangePreparatorData GetObjectsWithIdOnlyInNewModel(IList<Guid> admIdsForProccesed, AnalysisModelWithAdmInfo modelActual, AnalysisModelWithAdmInfo modelNew);
        Models.AnalysisModel GetAllObjectsWithIdsInModel(IList<Guid> admIdsForProccesed, AnalysisModelWithAdmInfo modelActual);
    }
}
