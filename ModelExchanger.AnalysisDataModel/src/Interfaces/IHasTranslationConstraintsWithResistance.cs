using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Translation constraints along X, Y and Z, each with a stiffness and a resistance.
    /// </summary>
    public interface IHasTranslationConstraints<TStiffness, TResistance> : IHasTranslationConstraintsBase<Constraint<TStiffness, TResistance>>
    {
    }
}
