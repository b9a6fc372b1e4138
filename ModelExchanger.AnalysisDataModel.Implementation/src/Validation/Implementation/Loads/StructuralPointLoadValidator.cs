/*
 * Defines the validation rules shared by all point loads, whatever their value and direction
 * types. Derived validators pass their reference validator up to the base class and then add rules
 * of their own.
 */
using System;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using ModelExchanger.AnalysisDataModel.Loads;
using FluentValidation;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Loads
{
    public abstract class StructuralPointLoadValidator<TPointLoad, TTypeOfValue, TTypeOfDirection> :
        AnalysisObjectValidator<TPointLoad> where TPointLoad : StructuralPointLoadBase<TTypeOfValue, TTypeOfDirection>
    {
        protected StructuralPointLoadValidator(IReferenceValidator<TPointLoad> referenceValidator) 
            : base(referenceValidator)
        {
            RuleFor(instance => instance.LoadCase).NotNull();
            RuleFor(instance => instance.Type).NotNull();
            // IsInEnum fails when an enum property holds an integer that matches none of the
            // enum's named members, as can happen after a cast or deserialization.
            RuleFor(instance => instance.CoordinateSystem).IsInEnum();
            RuleFor(instance => instance.Direction).IsInEnum();
            RuleFor(instance => instance.ForceAction).IsInEnum();
        }
    }
}
