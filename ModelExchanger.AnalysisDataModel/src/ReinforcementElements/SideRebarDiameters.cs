/*
 * Keeps diameter lists for sides A and B; both start null, not empty.
 */
using System.Collections.Generic;

namespace ModelExchanger.AnalysisDataModel.ReinforcementElements
{
    public class SideRebarDiameters
    {
        public List<double> SideABarDiameters { get; set; }

        public List<double> SideBBarDiameters { get; set; }
    }
}
