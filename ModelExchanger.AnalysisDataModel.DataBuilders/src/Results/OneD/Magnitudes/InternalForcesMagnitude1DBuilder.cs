/*
 * Builds InternalForcesMagnitude1D values with fixed sample figures and a fixed Extreme label. The
 * figures are three forces from 1.1 to 3.3 N and three torques from 4.4 to 6.6 N·m. No With
 * methods exist, so every instance carries the same numbers.
 */
using System;
using GarveNor.DataBuilders;
using UnitsNet;
using ModelExchanger.AnalysisDataModel.Results;
using ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Results.OneD.Magnitudes
{
    [Obsolete]
    public sealed class InternalForcesMagnitude1DBuilder : BuilderBase<InternalForcesMagnitude1D, InternalForcesMagnitude1DBuilder>
    {
        protected override string NamePrefix { get; } = "InternalForcesMagnitude1D";

        protected override InternalForcesMagnitude1D CreateModel()
        {
            return new InternalForcesMagnitude1D(
                Force.FromNewtons(1.1),
                Force.FromNewtons(2.2),
                Force.FromNewtons(3.3),

                Torque.FromNewtonMeters(4.4),
                Torque.FromNewtonMeters(5.5),
                Torque.FromNewtonMeters(6.6)
            )
            {
                Extreme = "UxExtreme"
            };
        }
    }
}
