// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
namespace Infrastructure.Geometry.Enums
{
    /// <summary>
    /// Where a surface lies relative to its thickness.
    /// </summary>
    public enum SurfaceAlignment
    {
        Middle,
        Top,
        Bottom
    }
}
