namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Objects whose translation and rotation constraints (stiffness only) give a boundary node
    /// condition.
    /// </summary>
    /// <typeparam name="TTranslation">Type of the translation stiffness.</typeparam>
    /// <typeparam name="TRotation">Type of the rotation stiffness.</typeparam>
    public interface IHasBoundaryNodeCondition<TTranslation, TRotation> : IHasBoundaryNodeConditionBase,
        IHasTranslationConstraints<TTranslation>, IHasRotationalConstraints<TRotation>
    {
    }
}
