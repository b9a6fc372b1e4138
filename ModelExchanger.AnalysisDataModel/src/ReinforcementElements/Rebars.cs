/*
 * Holds overlap length, main bars created upfront, and side diameters that start null.
 */
namespace ModelExchanger.AnalysisDataModel.ReinforcementElements
{
    public class Rebars
    {
        public double OverlapLength { get; set; }

        public MainRebars Main { get; set; } = new MainRebars();

        public SideRebarDiameters Side { get; set; }
    }
}
