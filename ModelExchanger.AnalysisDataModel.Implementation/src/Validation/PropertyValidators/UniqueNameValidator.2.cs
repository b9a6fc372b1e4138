/*
 * Rejects an analysis object whose Name is already registered for its exact runtime type in the
 * model's ObjectDictionary, which maps each type to a table of names and objects. In fix-errors
 * mode, read from the root context data, a registration that is the validated instance itself
 * passes. Instances that are not StructuralAnalysisObjectBase pass unchecked, and an object
 * without a model stops validation with an exception.
 */
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Implementation.Repositories;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.Interfaces;
using ModelExchanger.AnalysisDataModel.Models;

using GarveNor.CodeContracts;

using FluentValidation.Resources;
using FluentValidation.Validators;

using System;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators
{
    public sealed class UniqueNameValidator : AnalysisObjectPropertyValidator<UniqueNameValidator>, IAnalysisObjectPropertyValidator
    {
        private readonly IAnalysisModelRepository modelRepository;

        public UniqueNameValidator(IAnalysisModelRepository modelRepository)
            :
            base("The name '{PropertyValue}' has already been used by another {ObjectType}")
        {
            this.modelRepository = modelRepository.IsNotNull(nameof(modelRepository));

            this.Options.ErrorCodeSource = new StaticStringSource("UniqueNameValidator");
        }

        protected override bool IsValid(PropertyValidatorContext context)
        {
            switch (context.Instance)
            {
                case StructuralAnalysisObjectBase analysisObject:

                    if (analysisObject.Model == null)
                    {
                        throw new InvalidOperationException("Object being validated has no model assigned!");
                    }

                    // Uniqueness is checked per concrete type. The same name on objects of two
                    // different types does not clash, because each type has its own inner table.
                    Type type = context.Instance.GetType();
                    // When the model has no table for this type, no object of the type is
                    // registered, so any name is free.
                    if (!analysisObject.Model.StructuralAnalysisModel.ObjectDictionary.ContainsKey(type))
                    {
                        return true;
                    }

                    if (analysisObject.Model.StructuralAnalysisModel.ObjectDictionary[type].ContainsKey(analysisObject.Name))
                    {
                        var fixErrors = context.ParentContext.RootContextData.ContainsKey("ValidationMode") &&
                                        (ValidationMode)context.ParentContext.RootContextData["ValidationMode"] == ValidationMode.FixErrors;

                        // Example: an object named B1 validated again in fix-errors mode passes
                        // when the table entry for B1 is that same instance. A different object
                        // named B1 fails in either mode.
                        if (fixErrors && ReferenceEquals(analysisObject, analysisObject.Model.StructuralAnalysisModel.ObjectDictionary[type][analysisObject.Name]))
                        {
                            return true;
                        }

                        // FluentValidation fills the message's {PropertyValue} with the name, so
                        // only the type name has to be added here.
                        context.MessageFormatter.AppendArgument("ObjectType", type.Name);

                        return false;
                    }

                    break;
            }

            return true;
        }
    }
}
