/*
 * Holds concrete, steel and design standard as free-form strings, each null until set.
 */
namespace ModelExchanger.AnalysisDataModel.ReinforcementElements
{
    public class MaterialQualitySpecification
    {
        public string Concrete { get; set; }

        public string Steel { get; set; }

        public string DesignStandard { get; set; }
    }
}
