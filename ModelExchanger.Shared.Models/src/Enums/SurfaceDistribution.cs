/*
 * Lists four distribution kinds: uniform, or varying along X, along Y, or along both.
 */
namespace ModelExchanger.Shared.Models.Enums
{
    public enum SurfaceDistribution
    {
        Uniform, DirectionX, DirectionY, DirectionXY
    }
}
