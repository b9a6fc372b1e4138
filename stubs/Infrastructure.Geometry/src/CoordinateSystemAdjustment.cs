// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
using Infrastructure.Geometry.Enums;
using UnitsNet;

namespace Infrastructure.Geometry
{
    /// <summary>
    /// Describes how a local frame is turned about its x axis: by a reference vector or by an angle,
    /// depending on <see cref="CoordinateSystemAdjustmentType"/>.
    /// </summary>
    public sealed class CoordinateSystemAdjustment
    {
        public CoordinateSystemAdjustment(CoordinateSystemAdjustmentType type, Length x, Length y, Length z, Angle rotation)
        {
            Type = type;
            Vector = new Vector(x, y, z);
            Rotation = rotation;
        }

        internal CoordinateSystemAdjustmentType Type { get; }

        internal Vector Vector { get; }

        internal Angle Rotation { get; }
    }
}
