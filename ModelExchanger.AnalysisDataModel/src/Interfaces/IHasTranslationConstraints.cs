using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Translation constraints along X, Y and Z, each with a stiffness.
    /// </summary>
    public interface IHasTranslationConstraints<TStiffness> : IHasTranslationConstraintsBase<Constraint<TStiffness>>
    {
    }
}
