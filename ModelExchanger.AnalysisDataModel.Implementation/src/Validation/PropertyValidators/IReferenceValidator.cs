using FluentValidation.Validators;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators
{
    /// <summary>
    /// Validates the references a whole analysis object holds to other objects of its model.
    /// </summary>
    public interface IReferenceValidator<TObject> : IPropertyValidator<TObject, TObject> where TObject : IAnalysisObject
    {
    }
}
