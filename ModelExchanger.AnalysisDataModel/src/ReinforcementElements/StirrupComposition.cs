using System.Collections.Generic;

namespace ModelExchanger.AnalysisDataModel.ReinforcementElements
{
    /// <summary>
    /// Function:       Container for inner and outer stirrups
    /// </summary>
    public class StirrupComposition
    {
        /// <summary>
        /// Starts null, unlike Outer, so readers must handle a missing inner stirrup list.
        /// </summary>
        public List<InnerStirrup> Inner { get; set; }

        public OuterStirrup Outer { get; set; } = new OuterStirrup();
    }
}
