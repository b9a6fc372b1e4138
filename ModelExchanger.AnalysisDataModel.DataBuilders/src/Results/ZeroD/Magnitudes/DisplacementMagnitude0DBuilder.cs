/*
 * Builds a DisplacementMagnitude0D with fixed values: translations of 1.1, 2.1 and 3.1 mm, a total
 * of 4.1 mm, rotations of 5.1, 6.1 and 7.1 mrad, and an Extreme text set through the MagnitudeBase
 * type. The builder has no setters, so every model it creates has these same values.
 */
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Results.ZeroD.Magnitudes;
using ModelExchanger.Shared.Models.Results;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Results.ZeroD.Magnitudes
{
    /// <summary>
    /// <see cref="DisplacementMagnitude0D"/> builder implementation
    /// </summary>
    public sealed class DisplacementMagnitude0DBuilder :
        BuilderBase<DisplacementMagnitude0D, DisplacementMagnitude0DBuilder>
    {
        protected override string NamePrefix => "DisplacementMagnitude0D";

        /// <summary>
        /// A new instance is created on each call, so models from separate builds are separate
        /// objects with equal values.
        /// </summary>
        protected override DisplacementMagnitude0D CreateModel()
        {
            // Each component has a distinct fixed value, so tests can tell the components apart
            // after a round trip.
            DisplacementMagnitude0D result = new DisplacementMagnitude0D(
                            ux: Length.FromMillimeters(1.1),
                            uy: Length.FromMillimeters(2.1),
                            uz: Length.FromMillimeters(3.1),
                            uTotal: Length.FromMillimeters(4.1),
                            fix: Angle.FromMilliradians(5.1),
                            fiy: Angle.FromMilliradians(6.1),
                            fiz: Angle.FromMilliradians(7.1));
            ((MagnitudeBase)result).Extreme = "UxExtreme";

            return result;
        }
    }
}
