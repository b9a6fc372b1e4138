namespace ModelExchanger.AnalysisDataModel
{
    /// <summary>
    /// An analysis object that is part of the structural data of a model (structural elements,
    /// libraries, loads, information objects).
    /// </summary>
    public interface IStructuralAnalysisObject : IAnalysisObject
    {
    }
}
