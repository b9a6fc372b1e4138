namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Marks what a curve load is placed on (a beam, a rib or an edge).
    /// </summary>
    public interface ICurveStructuralReference
    {
    }
}
