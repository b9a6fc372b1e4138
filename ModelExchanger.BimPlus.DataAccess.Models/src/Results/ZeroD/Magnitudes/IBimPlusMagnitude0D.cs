/*
 * Marker interface that tags magnitudes as zero-dimensional and adds no members.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Results.ZeroD.Magnitudes
{
    public interface IBimPlusMagnitude0D : IBimPlusMagnitude
    {
    }
}
