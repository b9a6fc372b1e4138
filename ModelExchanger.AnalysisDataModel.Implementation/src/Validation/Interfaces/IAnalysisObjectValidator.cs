/*
 * Extends FluentValidation's IValidator with the Type of object it validates.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Interfaces
{
    using System;
    using FluentValidation;

    public interface IAnalysisObjectValidator : IValidator
    {
        Type ObjectType { get; }
    }
}
