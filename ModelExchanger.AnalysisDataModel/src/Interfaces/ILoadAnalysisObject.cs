namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Marks the load objects of the structural model (load groups, load cases, actions).
    /// </summary>
    public interface ILoadAnalysisObject : IStructuralAnalysisObject
    {
    }
}
