/*
 * Shared base for the analysis-model property validators. Each constructor passes the error
 * message to FluentValidation's PropertyValidator, in one of the three forms that class accepts,
 * and records the generic type argument in ObjectType. Derived validators such as EdgesValidator
 * pass their own type as that argument, so ObjectType names the concrete validator.
 */
using FluentValidation.Resources;
using FluentValidation.Validators;

using System;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators
{
    public abstract class AnalysisObjectPropertyValidator<TPropertyValidator> : PropertyValidator
    {
        protected AnalysisObjectPropertyValidator(string errorMessage) :
            base(errorMessage)
        {
            ObjectType = typeof(TPropertyValidator);
        }

        protected AnalysisObjectPropertyValidator(string errorMessage, Type errorMessageResourceType) :
            base(errorMessage, errorMessageResourceType)
        {
            ObjectType = typeof(TPropertyValidator);
        }

        protected AnalysisObjectPropertyValidator(IStringSource errorMessageSource) :
            base(errorMessageSource)
        {
            ObjectType = typeof(TPropertyValidator);
        }

        public Type ObjectType { get; }
    }
}
