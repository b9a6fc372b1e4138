using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Rotation constraints about X, Y and Z, each with a stiffness and a resistance.
    /// </summary>
    public interface IHasRotationalConstraints<TStiffness, TResistance> : IHasRotationalConstraintsBase<Constraint<TStiffness, TResistance>>
    {
    }
}
