/*
 * Describes the outer stirrup by side covers, diameter and three spacing regions.
 */
namespace ModelExchanger.AnalysisDataModel.ReinforcementElements
{
    /// <summary>
    /// Function:       Container for outer stirrup
    /// </summary>
    public class OuterStirrup
    {
        public double SideACover { get; set; }

        public double SideBCover { get; set; }

        public double Diameter { get; set; }

        /// <summary>
        /// Top and bottom regions start null, unlike the middle one, so check them before use.
        /// </summary>
        public StirrupRegion TopRegion { get; set; }

        public StirrupRegion MiddleRegion { get; set; } = new StirrupRegion();

        public StirrupRegion BottomRegion { get; set; }
    }
}
