/*
 * Gives one stirrup region's length and the spacing within it.
 */
namespace ModelExchanger.AnalysisDataModel.ReinforcementElements
{
    public class StirrupRegion
    {
        public double Length { get; set; }

        public double Spacing { get; set; }
    }
}
