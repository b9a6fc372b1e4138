// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
namespace Infrastructure.Geometry.Enums
{
    /// <summary>
    /// How a support or hinge holds one degree of freedom, as the drawings show it. Constrained is
    /// another name for Fixed and Partial for Elastic; X, Y, NegativeX and NegativeY name a side.
    /// </summary>
    public enum ConstraintType
    {
        None,
        Free,
        Fixed,
        Elastic,
        Constrained = Fixed,
        Partial = Elastic
    }
}
