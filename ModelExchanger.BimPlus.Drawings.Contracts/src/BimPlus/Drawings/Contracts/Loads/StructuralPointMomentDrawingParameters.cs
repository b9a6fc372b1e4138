/*
 * Describes a point moment to draw, placed either at a fixed Point or at a position along a Curve,
 * with a clockwise flag for its sense. Each public constructor chains to a private one for
 * direction, scale, colour, sense and adjustment, then sets its own placement members and
 * ParametersForOnEdge; the other placement's members keep defaults.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using Infrastructure.Geometry.Enums;

namespace ModelExchanger.BimPlus.Drawings.Contracts.Loads
{
    public class StructuralPointMomentDrawingParameters : IDrawingParameters
    {
        /// <summary>
        /// Argument order is direction, scale, color, unlike
        /// StructuralPointActionDrawingParameters, which takes color, scale, direction. Point
        /// placement leaves Curve null and sets ParametersForOnEdge true.
        /// </summary>
        public StructuralPointMomentDrawingParameters(Point point, Axis direction, double scale, uint color, bool clockwise, CoordinateSystemAdjustment coordinateSystemAdjustment = null)
            : this(direction, scale, color, clockwise, coordinateSystemAdjustment)
        {
            Guard.IsNotNull(point, nameof(point));

            Point = point;
            ParametersForOnEdge = true;
        }

        /// <summary>
        /// Curve placement: only curve is guarded, the position, repeat and spacing arguments are
        /// stored as given, Point stays null and ParametersForOnEdge is false.
        /// </summary>
        public StructuralPointMomentDrawingParameters(Curve curve, bool isRelative, double positionX, Origin origin, int? repeat, double? deltaX, Axis direction, double scale, uint color, bool clockwise, CoordinateSystemAdjustment coordinateSystemAdjustment = null)
            : this(direction, scale, color, clockwise, coordinateSystemAdjustment)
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
        /// Stores direction, scale, colour, sense and adjustment exactly as passed.
        /// </summary>
        private StructuralPointMomentDrawingParameters(Axis direction, double scale, uint color, bool clockwise, CoordinateSystemAdjustment coordinateSystemAdjustment = null)
        {
            Direction = direction;
            Scale = scale;
            Color = color;
            Clockwise = clockwise;
            CoordinateSystemAdjustment = coordinateSystemAdjustment;
        }

        public Origin Origin { get; }

        public Axis Direction { get; }

        public double Scale { get; }

        public uint Color { get; }

        public CoordinateSystemAdjustment CoordinateSystemAdjustment { get; }

        public bool Clockwise { get; }

        public int? Repeat { get; }

        public double? DeltaX { get; }

        public double PositionX { get; }

        public Point Point { get; }

        public Curve Curve { get; }

        public bool IsRelative { get; }

        public bool ParametersForOnEdge { get; }
    }
}
