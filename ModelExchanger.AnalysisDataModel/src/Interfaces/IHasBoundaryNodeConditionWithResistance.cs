namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Objects whose translation and rotation constraints (stiffness and resistance) give a
    /// boundary node condition.
    /// </summary>
    public interface IHasBoundaryNodeCondition<TTranslationStiffness, TTranslationResistance, TRotationStiffness, TRotationResistance>
        : IHasBoundaryNodeConditionBase,
            IHasTranslationConstraints<TTranslationStiffness, TTranslationResistance>,
            IHasRotationalConstraints<TRotationStiffness, TRotationResistance>
    {
    }
}
