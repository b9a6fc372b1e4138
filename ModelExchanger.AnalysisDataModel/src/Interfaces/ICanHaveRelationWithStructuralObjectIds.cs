namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Marks structural elements that other structural objects may be related to by their Ids.
    /// </summary>
    public interface ICanHaveRelationWithStructuralObjectIds
    {
    }
}
