/*
 * Decides whether an analysis object may be removed from a model and, if so, clears the reference
 * records kept for it. Only structural analysis objects are checked, against the reference
 * repository of the model's structural part; any other object is allowed at once.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies
{
    using GarveNor.CodeContracts;

    using ModelExchanger.AnalysisDataModel.Models;

    public sealed class ObjectNotReferencedValidator : IObjectNotReferencedValidator
    {
        private readonly IReferenceRepository referenceRepository;

        public ObjectNotReferencedValidator(IReferenceRepository referenceRepository)
        {
            this.referenceRepository = Guard.IsNotNull(referenceRepository, nameof(referenceRepository));
        }

        public bool ValidateAndUpdateReferenceToRemovedItem(AnalysisModel model, IAnalysisObject analysisObject)
        {
            Guard.IsNotNull(model, nameof(model));
            Guard.IsNotNull(analysisObject, nameof(analysisObject));

            if (analysisObject is IStructuralAnalysisObject structuralAnalysisObject)
            {
                // An object still referenced elsewhere blocks removal: false is returned and its
                // reference records stay as they were.
                if (this.referenceRepository.IsReferenced(model.StructuralAnalysisModel, structuralAnalysisObject.Id))
                {
                    return false;
                }

                this.referenceRepository.ClearReferences(model.StructuralAnalysisModel, structuralAnalysisObject.Id);
            }

            return true;
        }
    }
}
