namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Marks the information objects of a model (project and model information); a model holds one of each.
    /// </summary>
    public interface IAnalysisInformationObject : IAnalysisObject
    {
    }
}
