/*
 * Point action load that uses the point load base with ActionDirection and adds one
 * direction-vector string.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Loads.Base;

namespace ModelExchanger.BimPlus.DataAccess.Models.Loads
{
    public class BimPlusStructuralPointAction: BimPlusStructuralPointLoadBase<ActionDirection>
    {
        public string DirectionVector { get; set; }
    }
}
