namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Marks what a point load is placed on (a node or a beam).
    /// </summary>
    public interface IPointStructuralReference
    {
    }
}
