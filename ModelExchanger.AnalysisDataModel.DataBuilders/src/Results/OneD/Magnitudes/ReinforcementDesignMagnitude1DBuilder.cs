/*
 * Builds ReinforcementDesignMagnitude1D values from seventeen fixed areas in square millimetres,
 * with no With methods to change them.
 */
using GarveNor.DataBuilders;
using UnitsNet;
using ModelExchanger.AnalysisDataModel.Results;
using ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Results.OneD.Magnitudes
{
    public sealed class ReinforcementDesignMagnitude1DBuilder : BuilderBase<ReinforcementDesignMagnitude1D, ReinforcementDesignMagnitude1DBuilder>
    {
        protected override string NamePrefix { get; } = "ReinforcementDesignMagnitude1D";

        protected override ReinforcementDesignMagnitude1D CreateModel()
        {
            // The areas bind to the constructor by position, so reordering them changes which
            // quantity gets which value. Two of them are both 1.1 mm², so a check that matches by
            // value alone cannot tell those two apart.
            return new ReinforcementDesignMagnitude1D(
                Area.FromSquareMillimeters(1.1),
                Area.FromSquareMillimeters(1.2),
                Area.FromSquareMillimeters(1.3),
                Area.FromSquareMillimeters(1.4),
                Area.FromSquareMillimeters(1.5),
                Area.FromSquareMillimeters(1.6),
                Area.FromSquareMillimeters(1.7),
                Area.FromSquareMillimeters(1.8),
                Area.FromSquareMillimeters(1.9),
                Area.FromSquareMillimeters(1.1),
                Area.FromSquareMillimeters(1.11),
                Area.FromSquareMillimeters(1.12),
                Area.FromSquareMillimeters(1.13),
                Area.FromSquareMillimeters(1.44),
                Area.FromSquareMillimeters(1.15),
                Area.FromSquareMillimeters(1.16),
                Area.FromSquareMillimeters(1.17)
            );
        }
    }
}
