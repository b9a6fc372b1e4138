/*
 * Declares settable X, Y and Z translation constraints whose type each implementer chooses.
 */
namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    public interface IHasTranslationConstraintsBase<TConstraint>
    {
        TConstraint TranslationX { get; set; }

        TConstraint TranslationY { get; set; }

        TConstraint TranslationZ { get; set; }
    }
}
