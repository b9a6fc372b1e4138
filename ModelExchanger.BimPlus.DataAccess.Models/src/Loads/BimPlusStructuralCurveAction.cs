/*
 * Describes a curve action load. It reuses the curve load base with ActionDirection as its
 * direction type and adds two direction-vector strings and two eccentricities.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Loads.Base;

namespace ModelExchanger.BimPlus.DataAccess.Models.Loads
{
    public sealed class BimPlusStructuralCurveAction : BimPlusStructuralCurveLoadBase<ActionDirection>
    {
        public string DirectionVector1 { get; set; }

        public string DirectionVector2 { get; set; }

        public double EccentricityEy { get; set; }

        public double EccentricityEz { get; set; }
    }
}
