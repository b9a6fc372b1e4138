/*
 * Declares only a Name for property validators.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Interfaces
{
    public interface IAnalysisObjectPropertyValidator
    {
        string Name { get; }
    }
}
