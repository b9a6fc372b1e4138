using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// A constraint of one degree of freedom: its kind and, for the flexible kinds, its stiffness.
    /// </summary>
    /// <typeparam name="TStiffness">Type of the stiffness.</typeparam>
    public interface IConstraint<out TStiffness>
    {
        /// <summary>
        /// Gets the kind of the constraint.
        /// </summary>
        ConstraintType Type { get; }

        /// <summary>
        /// Gets the stiffness.
        /// </summary>
        TStiffness Stiffness { get; }
    }
}
