/*
 * Confirms that every object referenced by an analysis object belongs to the same model, and
 * records the references that pass. IsValid skips instances that are not
 * StructuralAnalysisObjectBase. CheckReferences gets the reference list from the dependency finder
 * and, in update mode, first clears the references stored for the object. It then looks up each
 * named reference by type and name in the model repository. References that pass are added to the
 * reference repository as the loop goes. The first failure fills in the message arguments and
 * stops the loop, so references checked before it stay recorded.
 */
using System;
using FluentValidation.Validators;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies;
using ModelExchanger.AnalysisDataModel.Implementation.Repositories;
using ModelExchanger.AnalysisDataModel.Models;
using static GarveNor.CodeContracts.Guard;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators
{
    /// <summary>
    /// The property type equals the object type, so the rule is applied to the object as a whole.
    /// </summary>
    public sealed class ReferenceValidator<TObject> : PropertyValidator<TObject, TObject>, IReferenceValidator<TObject> where TObject : IAnalysisObject
    {
        readonly IReferenceDependencyFinder dependenciesFinder;
        readonly IStructuralAnalysisModelRepository repository;
        readonly IReferenceRepository referenceRepository;

        #region Public Properties

        public override string Name => nameof(ReferenceValidator<TObject>);

        protected override string GetDefaultMessageTemplate(string errorCode)
        {
            return "The object of type '{typeName}' and id '{id}' has a reference on field '{fieldName}' to an object (with name '{referenceName}') not belonging to the same model.";
        }

        #endregion
        
        #region Constructors

        public ReferenceValidator(IReferenceDependencyFinder dependenciesFinder, IStructuralAnalysisModelRepository repository, IReferenceRepository referenceRepository)
        {
            this.dependenciesFinder = dependenciesFinder.IsNotNull(nameof(dependenciesFinder));
            this.repository = repository.IsNotNull(nameof(repository));
            this.referenceRepository = referenceRepository.IsNotNull(nameof(referenceRepository));
        }

        #endregion

        #region Methods

        public override bool IsValid(FluentValidation.ValidationContext<TObject> context, TObject propertyValue)
        {
            StructuralAnalysisObjectBase analysisObject = context.InstanceToValidate as StructuralAnalysisObjectBase;
            // Objects that do not derive from StructuralAnalysisObjectBase have no model to check
            // against and pass.
            return analysisObject == null || CheckReferences(analysisObject, context);
        }

        private bool CheckReferences(StructuralAnalysisObjectBase analysisObject, FluentValidation.ValidationContext<TObject> context)
        {
            // A missing model raises an exception instead of returning a validation failure.
            if (analysisObject.Model == null)
            {
                throw new NullReferenceException("No model available to check referenced objects");
            }

            // When the ValidationMode key is absent from RootContextData, this is false and stored
            // references are not cleared.
            var checkInModelDictionary = (context.RootContextData.ContainsKey("ValidationMode") && (ValidationMode)context.RootContextData["ValidationMode"] == ValidationMode.Update);
            //if validation mode is on update, the old reference should be deleted before making the new dictionary of referenced objects. 
            var referencesList = dependenciesFinder.GetReferenceInfoListFor(analysisObject);
            if (referencesList.Count > 0 && checkInModelDictionary)
            {
                //for update mode, the references are overwritten in the context, then there may be old references on fields... but in each case, no old references should be tracked anymore
                referenceRepository.ClearReferences(analysisObject.Model.StructuralAnalysisModel, analysisObject.Id); 
            }
            foreach (var referenceInfo in referencesList)
            {
                // Null references, and references with a blank name, are skipped: they are neither
                // checked nor recorded.
                if (referenceInfo.FieldValue != null && !String.IsNullOrWhiteSpace(referenceInfo.FieldValue.Name))
                {
                    if (CheckReference(referenceInfo, analysisObject.Model))
                    {
                        // The reference is stored as a pair of ids, the referring object and the
                        // referenced object, under this model.
                        referenceRepository.AddReference(analysisObject.Model.StructuralAnalysisModel, analysisObject.Id, referenceInfo.FieldValue.Id);
                    }
                    else
                    {
                        context.MessageFormatter.AppendArgument("typeName", analysisObject.GetType().Name);
                        context.MessageFormatter.AppendArgument("id", analysisObject.Id);
                        context.MessageFormatter.AppendArgument("fieldName", referenceInfo.FieldName);
                        context.MessageFormatter.AppendArgument("referenceName", referenceInfo.FieldValue.Name);
                        // Returns at the first bad reference; any references later in the list are
                        // neither checked nor recorded.
                        return false;

                    }
                }

            }
            return true;
        }

        /// <summary>
        /// Fails when the model has no object of the field value's runtime type and name, or when
        /// the object found differs from the field value under the != comparison.
        /// </summary>
        private bool CheckReference(ReferenceInfo reference, AnalysisModel model)
        {
            var refObject = repository.OfTypeAndName(reference.FieldValue.GetType(), model.StructuralAnalysisModel, reference.FieldValue.Name);
            if (refObject == null || refObject != reference.FieldValue)
            {
                return false;
            }
            return true;
        }

        #endregion
    }
}
