// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
namespace Infrastructure.Geometry.Enums
{
    /// <summary>
    /// How a <see cref="Infrastructure.Geometry.CoordinateSystemAdjustment"/> turns a local frame
    /// about its x axis.
    /// </summary>
    public enum CoordinateSystemAdjustmentType
    {
        /// <summary>The default frame is kept.</summary>
        None,

        /// <summary>The local z axis follows the adjustment vector.</summary>
        Parallel,

        /// <summary>The local x axis is turned to point the same way as the adjustment vector.</summary>
        XOrientation,

        /// <summary>The local y and z axes are rotated about x by the adjustment angle.</summary>
        Rotated,

        /// <summary>The local y axis follows the adjustment vector projected onto the cross-section plane.</summary>
        Projected
    }
}
