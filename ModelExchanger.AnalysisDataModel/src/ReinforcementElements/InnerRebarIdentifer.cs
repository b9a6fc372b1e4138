/*
 * Identifies an inner bar by its number and cross-section side, with side A by default.
 */
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.AnalysisDataModel.ReinforcementElements
{
    public class InnerRebarIdentifer
    {
        public int InnerBarNumber { get; set; }

        public CrossSectionSideEnum CrossSectionSide { get; set; } = CrossSectionSideEnum.A;
    }
}
