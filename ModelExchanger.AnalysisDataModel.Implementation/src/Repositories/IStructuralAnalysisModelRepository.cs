namespace ModelExchanger.AnalysisDataModel.Implementation.Repositories
{
    using ModelExchanger.AnalysisDataModel.Models;

    /// <summary>
    /// Repository over the structural part of a model, with lookups by type and name.
    /// </summary>
    public interface IStructuralAnalysisModelRepository : IAnalysisModelWithNamingRepository<IStructuralAnalysisObject, StructuralAnalysisModel>
    {
    }
}
