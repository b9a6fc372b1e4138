/*
 * Holds the main bars' diameter and count; both default to zero.
 */
namespace ModelExchanger.AnalysisDataModel.ReinforcementElements
{
    public class MainRebars
    {
        public double Diameter { get; set; }

        public int BarCount { get; set; }
    }
}
