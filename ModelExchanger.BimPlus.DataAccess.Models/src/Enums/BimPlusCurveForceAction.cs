/*
 * Lists where a curve force can act, numbered 0 to 5 in order.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Enums
{
    public enum BimPlusCurveForceAction
    {
        OnBeam,
        OnEdge,
        OnRib,
        OnSubregionEdge,
        OnOpeningEdge,
        OnInternalEdge,
    }
}
