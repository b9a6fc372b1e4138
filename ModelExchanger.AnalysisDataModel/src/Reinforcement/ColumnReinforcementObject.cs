/*
 * Groups the material, column, rebar and stirrup data of one column under a named object; each
 * section is created with it, so callers fill it in rather than replacing it.
 */
using GarveNor;
using ModelExchanger.AnalysisDataModel.ReinforcementElements;

namespace ModelExchanger.AnalysisDataModel.Reinforcement
{
    public sealed class ColumnReinforcementObject : BaseReinforcementObject
    {
        public ColumnReinforcementObject(string name) : base(name)
        {
        }

        public MaterialQualitySpecification MaterialQualities { get; } = new MaterialQualitySpecification();
        public ColumnDetails ColumnDetails { get; } = new ColumnDetails();
        public Rebars Rebars { get; } = new Rebars();
        public StirrupComposition Stirrups { get; } = new StirrupComposition();

        public string DataVersion { get; set; }
    }
}
