/*
 * Declares how to get the IAnalysisObjectValidator for a given analysis object Type.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Interfaces
{
    using System;

    public interface IAnalysisObjectValidatorResolver
    {
        IAnalysisObjectValidator GetValidatorForType(Type analysisObjectType);
    }
}
