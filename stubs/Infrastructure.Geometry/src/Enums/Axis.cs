// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
namespace Infrastructure.Geometry.Enums
{
    /// <summary>
    /// An axis of a coordinate system.
    /// </summary>
    public enum Axis
    {
        X,
        Y,
        Z
    }
}
