/*
 * Declares one operation over a model and one of its analysis objects that returns a bool.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies
{
    using Models;

    public interface IObjectNotReferencedValidator
    {
        bool ValidateAndUpdateReferenceToRemovedItem(AnalysisModel model, IAnalysisObject item);
    }
}
