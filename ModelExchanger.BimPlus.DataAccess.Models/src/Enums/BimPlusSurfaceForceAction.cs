/*
 * Lists where a surface force acts on a 2D member, numbered 0 to 2.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Enums
{
    public enum BimPlusSurfaceForceAction
    {
        On2DMember,
        On2DMemberRegion,
        On2DMemberDistribution,
    }
}
