// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
namespace Infrastructure.Geometry.Enums
{
    /// <summary>
    /// How the thickness of a varying surface changes between its defining points.
    /// </summary>
    public enum SurfaceDistributionVarying
    {
        Constant,
        GlobalX,
        GlobalY,
        GlobalZ,
        LocalX,
        LocalY,
        Radial,
        DirectionXY
    }
}
