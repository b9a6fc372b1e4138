/*
 * Holds what is needed to draw a load over a surface loop: the loop, a direction axis, a colour, a
 * scale and an optional coordinate system adjustment. The constructor checks its arguments before
 * storing anything, and every property is read-only afterwards.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Enums;

namespace ModelExchanger.BimPlus.Drawings.Contracts.Loads
{
    /// <summary>
    /// Describes a uniform load over a surface loop; loop and direction are checked, the adjustment
    /// may be null.
    /// </summary>
    public class StructuralSurfaceActionDrawingParameters : IDrawingParameters
    {
        public StructuralSurfaceActionDrawingParameters(Loop loop, Axis direction, uint color, double scale, CoordinateSystemAdjustment coordinateSystemAdjustment = null)
        {
            // Both checks run before any assignment, so a null loop or an undefined direction
            // fails the call before any field is set.
            Guard.IsNotNull(loop, nameof(loop));
            Guard.IsDefined(direction, nameof(direction));

            Loop = loop;
            Direction = direction;
            Color = color;
            Scale = scale;
            CoordinateSystemAdjustment = coordinateSystemAdjustment;
        }

        public uint Color { get; }

        public Loop Loop { get; }

        public Axis Direction { get; }

        public double Scale { get; }

        public CoordinateSystemAdjustment CoordinateSystemAdjustment { get; }
    }
}
