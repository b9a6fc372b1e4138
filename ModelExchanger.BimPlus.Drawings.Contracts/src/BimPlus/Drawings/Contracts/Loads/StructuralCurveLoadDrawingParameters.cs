/*
 * Shared base for curve-load drawing inputs, whose action and moment subclasses only forward to
 * its constructor. It checks its arguments, then stores a curve, colour, scale, direction, origin,
 * one or two load values, flags for local coordinates and projection, the load case's maximum
 * value and an optional coordinate-system adjustment.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using Infrastructure.Geometry.Enums;

namespace ModelExchanger.BimPlus.Drawings.Contracts.Loads
{
    public abstract class StructuralCurveLoadDrawingParameters : IDrawingParameters
    {
        protected StructuralCurveLoadDrawingParameters(Curve curve, uint color, double scale, Axis direction, Origin origin, double value1, double? value2, bool isLocalCoordinateSystem, bool isProjection, double loadCaseMaxValue, CoordinateSystemAdjustment coordinateSystemAdjustment = null)
        {
            Guard.IsNotNull(curve, nameof(curve));
            // Direction and origin go to Guard.IsDefined on their enum values; all three checks
            // run before any property is assigned.
            Guard.IsDefined(direction, nameof(direction));
            Guard.IsDefined(origin, nameof(origin));

            Curve = curve;
            Color = color;
            Scale = scale;
            Direction = direction;
            Origin = origin;
            Value1 = value1;
            Value2 = value2;
            IsLocalCoordinateSystem = isLocalCoordinateSystem;
            IsProjection = isProjection;
            LoadCaseMaxValue = loadCaseMaxValue;
            CoordinateSystemAdjustment = coordinateSystemAdjustment;
        }

        public Curve Curve { get; }

        public uint Color { get; }

        public double Scale { get; }

        public Axis Direction { get; }

        /// <summary>
        /// Origin is the only property here with a public setter, so it can change after
        /// construction.
        /// </summary>
        public Origin Origin { get; set; }

        public double Value1 { get; }

        /// <summary>
        /// Nullable, so a curve load may carry one value or two.
        /// </summary>
        public double? Value2 { get; }

        public bool IsLocalCoordinateSystem { get; }

        public bool IsProjection { get; }

        public CoordinateSystemAdjustment CoordinateSystemAdjustment { get; }

        public double LoadCaseMaxValue { get; }
    }
}
