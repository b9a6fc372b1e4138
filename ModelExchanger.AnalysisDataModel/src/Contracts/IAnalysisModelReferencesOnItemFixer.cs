using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Contracts
{
    /// <summary>
    /// Points the references of one analysis object at the objects of a target model with the same Ids.
    /// </summary>
    public interface IAnalysisModelReferencesOnItemFixer
    {
        void FixReferences(AnalysisModel targetModel, IAnalysisObject analysisObject);
    }
}
