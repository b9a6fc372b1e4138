/*
 * Maps load and moment direction enums onto the geometry library's Axis, with one switch per enum.
 * X, Y and Z map one to one, and neither method holds state.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Extensions
{
    using ModelExchanger.AnalysisDataModel.Enums;
    using Infrastructure.Geometry.Enums;

    public static class ActionDirectionExtensions
    {
        public static Axis ToAxis(this ActionDirection direction)
        {
            switch (direction)
            {
                case ActionDirection.X:
                    return Axis.X;

                case ActionDirection.Y:
                    return Axis.Y;

                case ActionDirection.Z:
                    return Axis.Z;

                // Any value outside X, Y and Z falls back to Axis.Z instead of throwing, so an
                // unexpected direction silently becomes a Z axis.
                default:
                    return Axis.Z;
            }
        }

        public static Axis ToAxis(this MomentDirection direction)
        {
            switch (direction)
            {
                case MomentDirection.X:
                    return Axis.X;

                case MomentDirection.Y:
                    return Axis.Y;

                case MomentDirection.Z:
                    return Axis.Z;

                // Same fallback as for ActionDirection: an undefined moment direction yields
                // Axis.Z.
                default:
                    return Axis.Z;
            }
        }
    }
}
