using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;


namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.StructuralElements
{
    /// <include file='Documentation.xml' path='Documentation/Type[@Name="StructuralPointConnectionValidator"]'/>
    public sealed class StructuralPointConnectionValidator : AnalysisObjectValidator<StructuralPointConnection>
    {
        /// <include file='Documentation.xml' path='Documentation/Constructor[@Name="StructuralPointConnectionValidator"]/*'/>
        public StructuralPointConnectionValidator(IReferenceValidator<StructuralPointConnection> referenceValidator) : base(referenceValidator)
        {
        }
    }
}
