/*
 * Describes a point action to draw, placed either at a fixed Point or at a position along a Curve.
 * Each public constructor first chains to a private one for colour, scale, direction and
 * adjustment, then fills its own placement members and sets ParametersForOnEdge to record which
 * placement was used; members of the other placement keep their defaults.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using Infrastructure.Geometry.Enums;

namespace ModelExchanger.BimPlus.Drawings.Contracts.Loads
{
    public class StructuralPointActionDrawingParameters : IDrawingParameters
    {
        /// <summary>
        /// Point placement: Curve stays null, IsRelative, PositionX, Origin, Repeat and DeltaX keep
        /// default values, and ParametersForOnEdge is true.
        /// </summary>
        public StructuralPointActionDrawingParameters(Point point, uint color, double scale, Axis direction, CoordinateSystemAdjustment coordinateSystemAdjustment = null)
            : this(color, scale, direction, coordinateSystemAdjustment)
        {
            Point = Guard.IsNotNull(point, nameof(point));
            ParametersForOnEdge = true;
        }

        /// <summary>
        /// Curve placement: only curve is guarded, the position arguments are stored as passed,
        /// Point stays null and ParametersForOnEdge is false.
        /// </summary>
        public StructuralPointActionDrawingParameters(Curve curve, bool isRelative, double positionX, Origin origin,
            int? repeat, double? deltaX, uint color, double scale, Axis direction, CoordinateSystemAdjustment coordinateSystemAdjustment = null)
            : this(color, scale, direction, coordinateSystemAdjustment)
        {
            Guard.IsNotNull(curve, nameof(curve));

            Curve = curve;
            IsRelative = isRelative;
            PositionX = positionX;
            Origin = origin;
            Repeat = repeat;
            DeltaX = deltaX;
            ParametersForOnEdge = false;
        }

        /// <summary>
        /// Shared by both public constructors, so the Guard.IsDefined check on direction applies to
        /// either placement.
        /// </summary>
        private StructuralPointActionDrawingParameters(uint color, double scale, Axis direction, CoordinateSystemAdjustment coordinateSystemAdjustment = null)
        {
            Guard.IsDefined(direction, nameof(direction));

            Color = color;
            Scale = scale;
            Direction = direction;
            CoordinateSystemAdjustment = coordinateSystemAdjustment;
        }

        public Point Point { get; }

        public Curve Curve { get; }

        public bool IsRelative { get; }

        public uint Color { get; }

        public double Scale { get; }

        public Axis Direction { get; }

        public int? Repeat { get; }

        public double? DeltaX { get; }

        public double PositionX { get; }

        public Origin Origin { get; }

        public CoordinateSystemAdjustment CoordinateSystemAdjustment { get; }

        public bool ParametersForOnEdge { get; }
    }
}
