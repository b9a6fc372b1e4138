// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
namespace Infrastructure.Geometry.Enums
{
    /// <summary>
    /// How a load is spread over a surface.
    /// </summary>
    public enum SurfaceDistribution
    {
        None,
        Trapezoidal,
        Uniform,
        DirectionX,
        DirectionY,
        DirectionXY
    }
}
