/*
 * Rejects an analysis object whose Id is already a key in its model's DictionaryById. In
 * fix-errors mode, read from the root context data, an entry that is the same instance as the
 * validated object is accepted, since the match is the object itself. Instances of other types
 * pass unchecked.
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
    public sealed class UniqueIdValidator : AnalysisObjectPropertyValidator<UniqueIdValidator>, IAnalysisObjectPropertyValidator
    {
        private readonly IAnalysisModelRepository modelRepository;

        public UniqueIdValidator(IAnalysisModelRepository modelRepository)
            :
            base("The property '{PropertyName}' has value '{id}' which has already been used for another object.")
        {
            this.modelRepository = modelRepository.IsNotNull(nameof(modelRepository));

            this.Options.ErrorCodeSource = new StaticStringSource("UniqueIdValidator");
        }

        protected override bool IsValid(PropertyValidatorContext context)
        {
            switch (context.Instance)
            {
                case StructuralAnalysisObjectBase analysisObject:

                    // The id table belongs to the model, so an object without a model cannot be
                    // checked, and validation stops with an exception.
                    if (analysisObject.Model == null)
                    {
                        throw new InvalidOperationException("Object being validated has no model assigned!");
                    }

                    // Outside fix-errors mode, any existing entry for this id fails the rule, even
                    // when that entry is the validated object itself.
                    if (analysisObject.Model.DictionaryById.ContainsKey(analysisObject.Id))
                    {
                        var fixErrors = context.ParentContext.RootContextData.ContainsKey("ValidationMode") &&
                                        (ValidationMode)context.ParentContext.RootContextData["ValidationMode"] == ValidationMode.FixErrors;

                        // ReferenceEquals requires the very same instance, so a different object
                        // that holds the same id still fails in fix-errors mode.
                        if (fixErrors && ReferenceEquals(analysisObject, analysisObject.Model.DictionaryById[analysisObject.Id]))
                        {
                            return true;
                        }

                        // Only the id is supplied here, and FluentValidation fills the
                        // {PropertyName} placeholder itself.
                        context.MessageFormatter.AppendArgument("id", analysisObject.Id);
                        return false;
                    }

                    break;
            }

            return true;
        }
    }
}
