/*
 * Checks that every named object an analysis object refers to belongs to the same model, and
 * records each confirmed link in the reference repository. The dependency finder supplies the
 * referencing fields. The model repository looks each target up by runtime type and name, and the
 * reference repository stores pairs of object id and target id. In fix-errors mode the object's
 * stored links are cleared first, so the run rebuilds them. Instances that are not
 * StructuralAnalysisObjectBase pass without any check.
 */
using System;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies;
using ModelExchanger.AnalysisDataModel.Implementation.Repositories;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.Interfaces;
using FluentValidation.Resources;
using FluentValidation.Validators;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators
{
    public sealed class ReferenceValidator : AnalysisObjectPropertyValidator<ReferenceValidator>, IAnalysisObjectPropertyValidator
    {
        private readonly IReferenceDependencyFinder dependenciesFinder;
        private readonly IStructuralAnalysisModelRepository repository;
        private readonly IReferenceRepository referenceRepository;


        public ReferenceValidator(IReferenceDependencyFinder dependenciesFinder, IStructuralAnalysisModelRepository repository, IReferenceRepository referenceRepository)
            :
            base("The object of type '{typeName}' and id '{id}' has a reference on field '{fieldName}' to an object (with name '{referenceName}') not belonging to the same model.")
        {

            this.dependenciesFinder = dependenciesFinder.IsNotNull(nameof(dependenciesFinder));
            this.repository = repository.IsNotNull(nameof(repository));
            this.referenceRepository = referenceRepository.IsNotNull(nameof(referenceRepository));

            this.Options.ErrorCodeSource = new StaticStringSource("ReferenceValidator");
        }

        protected override bool IsValid(PropertyValidatorContext context)
        {
            switch (context.Instance)
            {
                case StructuralAnalysisObjectBase analysisObject:

                    return CheckReferences(analysisObject, context);

                default:

                    return true;
            }
        }

        private bool CheckReferences(StructuralAnalysisObjectBase analysisObject, PropertyValidatorContext context)
        {
            // Names are resolved within the object's model, so a missing model stops validation
            // with an exception rather than producing a rule failure.
            if (analysisObject.Model == null)
            {
                throw new System.NullReferenceException("No model available to check referenced objects");
            }

            // The mode is read from the root context data under the key ValidationMode. When that
            // key is absent, fix-errors mode is off.
            var fixErrors = context.ParentContext.RootContextData.ContainsKey("ValidationMode") &&
                            (ValidationMode)context.ParentContext.RootContextData["ValidationMode"] == ValidationMode.FixErrors;
            var referenceInfoList = dependenciesFinder.GetReferenceInfoListFor(analysisObject);
            // The object's stored links are removed only when fix-errors mode is on and the object
            // has at least one reference. The loop below then adds the confirmed links again.
            if (referenceInfoList.Count > 0 & fixErrors)
            {
                referenceRepository.ClearReferences(analysisObject.Model.StructuralAnalysisModel, analysisObject.Id);
            }

            foreach (var reference in referenceInfoList)
            {
                // Fields with no value or with a blank name are skipped, so they are neither
                // checked nor recorded.
                if (reference.FieldValue != null && !string.IsNullOrWhiteSpace(reference.FieldValue.Name))
                {
                    // Each confirmed reference is recorded at once. If a later reference fails and
                    // the method returns false, the links recorded earlier in this loop stay in
                    // the repository.
                    if (CheckReference(reference, analysisObject.Model))
                    {
                        referenceRepository.AddReference(analysisObject.Model.StructuralAnalysisModel, analysisObject.Id, reference.FieldValue.Id);
                    }
                    else
                    {
                        // Only the first failing reference is reported, because the method returns
                        // as soon as it finds one.
                        context.MessageFormatter.AppendArgument("typeName", analysisObject.GetType().Name);
                        context.MessageFormatter.AppendArgument("id", analysisObject.Id);
                        context.MessageFormatter.AppendArgument("fieldName", reference.FieldName);
                        context.MessageFormatter.AppendArgument("referenceName", reference.FieldValue.Name);

                        return false;
                    }
                }
            }

            return true;
        }

        private bool CheckReference(ReferenceInfo reference, AnalysisModel model)
        {
            // Looks the target up by its runtime type and name in the validated object's model.
            // The reference passes only if the lookup finds an object and that object compares
            // equal, under !=, to the field value, so a different object that only shares the name
            // fails.
            var namedObject = repository.OfTypeAndName(reference.FieldValue.GetType(), model.StructuralAnalysisModel, reference.FieldValue.Name);

            if (namedObject == null || namedObject != reference.FieldValue)
            {
                return false;
            }
            return true;
        }
    }
}
