using GarveNor;

namespace ModelExchanger.AnalysisDataModel.Reinforcement
{
    /// <summary>
    /// A reinforcement description, identified by its Id and name.
    /// </summary>
    public interface IReinforcementObject : IHasId, IHasName
    {
    }
}
