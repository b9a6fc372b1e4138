/*
 * Curve moment load that adds nothing to the curve load base except setting its direction type to
 * MomentDirection.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Loads.Base;

namespace ModelExchanger.BimPlus.DataAccess.Models.Loads
{
    public sealed class BimPlusStructuralCurveMoment : BimPlusStructuralCurveLoadBase<MomentDirection>
    {
    }
}
