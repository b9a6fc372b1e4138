using GarveNor;

namespace ModelExchanger.AnalysisDataModel
{
    /// <summary>
    /// Any object that can be held by an <see cref="Models.AnalysisModel"/>: it is identified by its Id and
    /// carries a name.
    /// </summary>
    public interface IAnalysisObject : IHasId, IHasName
    {
    }
}
