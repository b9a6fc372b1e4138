/*
 * Declares settable X, Y and Z rotation constraints of a type the implementer chooses.
 */
namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    public interface IHasRotationalConstraintsBase<TConstraint>
    {
        TConstraint RotationX { get; set; }

        TConstraint RotationY { get; set; }

        TConstraint RotationZ { get; set; }
    }
}
