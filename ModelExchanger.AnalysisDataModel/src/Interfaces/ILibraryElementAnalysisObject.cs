namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Marks the library objects of the structural model (materials, cross sections).
    /// </summary>
    public interface ILibraryElementAnalysisObject : IStructuralAnalysisObject
    {
    }
}
