/*
 * Builds DeformationMagnitude1D values with fixed sample figures and a fixed Extreme label. The
 * figures are four lengths from 1.1 to 4.4 mm and three angles from 5.5 to 7.7 mrad. Each call
 * makes a new instance, and no With methods exist to change them.
 */
using GarveNor.DataBuilders;
using UnitsNet;
using ModelExchanger.AnalysisDataModel.Results;
using ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Results.OneD.Magnitudes
{
    public sealed class DeformationMagnitude1DBuilder : BuilderBase<DeformationMagnitude1D, DeformationMagnitude1DBuilder>
    {
        protected override string NamePrefix { get; } = "DeformationMagnitude1D";

        protected override DeformationMagnitude1D CreateModel()
        {
            return new DeformationMagnitude1D(
                Length.FromMillimeters(1.1),
                Length.FromMillimeters(2.2),
                Length.FromMillimeters(3.3),
                Length.FromMillimeters(4.4),
                Angle.FromMilliradians(5.5),
                Angle.FromMilliradians(6.6),
                Angle.FromMilliradians(7.7)
            )
            {
                Extreme = "UxExtreme"
            };
        }
    }
}
