using ModelExchanger.AnalysisDataModel.Enums;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    /// <summary>
    /// Places a point action on a beam by relative or absolute position, with an extent and a
    /// repeat count; the coordinate definition decides which of the paired nullable values applies.
    /// </summary>
    public interface IHasPointStructuralActionOnBeam
    {
        /// <summary>
        /// Origin of positioning the point structural action.
        /// </summary>
        Origin Origin { get; set; }

        /// <summary>
        /// Extent of force.
        /// </summary>
        ExtentOfForceOnBeam Extent { get; set; }

        /// <summary>
        /// CoordinateDefinition of the point structural action. Can be absolute or relative.
        /// </summary>
        CoordinateDefinition CoordinateDefinition { get; set; }

        /// <summary>
        /// Number of repeat count that this point action is placed. Minimum allowed value is 1.
        /// </summary>
        int Repeat { get; set; }

        /// <summary>
        /// Relative x-position of the linear structural action. From ]0.0, 1.0[.
        /// </summary>
        System.Nullable<double> RelativePositionX { get; set; }

        /// <summary>
        /// Absolute x-position of the linear structural action.
        /// </summary>
        System.Nullable<Length> AbsolutePositionX { get; set; }

        /// <summary>
        /// Absolute distance along the X-axis of the beam that this action is spread. From ]0.0, beam length[.
        /// </summary>
        System.Nullable<Length> AbsoluteDeltaX { get; set; }

        /// <summary>
        /// Relative distance along the X-axis of the beam that this action is spread. From ]0.0, 1.0[.
        /// </summary>
        System.Nullable<double> RelativeDeltaX { get; set; }

        /// <summary>
        /// Gets Absolute- or RelativePositionX
        /// </summary>
        /// <returns>Absolute-/RelativePositionX</returns>
        public double GetPosition();

        /// <summary>
        /// Gets Absolute- or RelativeDeltaX
        /// </summary>
        /// <returns>Absolute-/RelativeDeltaX</returns>
        public double GetDeltaX();
    }
}
