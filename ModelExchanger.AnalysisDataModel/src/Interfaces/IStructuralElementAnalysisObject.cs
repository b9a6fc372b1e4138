namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Marks the structural elements of the structural model (nodes, members, supports, connections).
    /// </summary>
    public interface IStructuralElementAnalysisObject : IStructuralAnalysisObject
    {
    }
}
