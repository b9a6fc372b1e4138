using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Rotation constraints about X, Y and Z, each with a stiffness.
    /// </summary>
    public interface IHasRotationalConstraints<TStiffness> : IHasRotationalConstraintsBase<Constraint<TStiffness>>
    {
    }
}
