/*
 * Validates ProjectInformation with only the inherited Id and Name rules.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation
{
    public sealed class ProjectInformationValidator : AnalysisObjectValidator<ProjectInformation>
    {
    }
}
