/*
 * Gives each reinforcement object a new Guid at construction and a name that cannot change
 * afterwards.
 */
using System;
using GarveNor;

namespace ModelExchanger.AnalysisDataModel.Reinforcement
{
    public class BaseReinforcementObject : IReinforcementObject
    {
        public BaseReinforcementObject(string name)
        {
            this.Id = Guid.NewGuid();
            this.Name = name;
        }

        public Guid Id { get; }
        public string Name { get; }
    }
}
