using System.Collections.Generic;

namespace ModelExchanger.AnalysisDataModel.ReinforcementElements
{
    /// <summary>
    /// Function:       Container for inner stirrup
    /// </summary>
    public class InnerStirrup
    {
        public double Diameter { get; set; }

        /// <summary>
        /// Starts empty rather than null, so items can be added directly.
        /// </summary>
        public List<InnerRebarIdentifer> RebarPositions { get; set; } = new List<InnerRebarIdentifer>();
    }
}
