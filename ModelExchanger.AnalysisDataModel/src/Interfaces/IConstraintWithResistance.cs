namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// A constraint that also has a resistance (the limit it can carry).
    /// </summary>
    /// <typeparam name="TStiffness">Type of the stiffness.</typeparam>
    /// <typeparam name="TResistance">Type of the resistance.</typeparam>
    public interface IConstraint<out TStiffness, out TResistance> : IConstraint<TStiffness>
    {
        /// <summary>
        /// Gets the resistance.
        /// </summary>
        TResistance Resistance { get; }
    }
}
