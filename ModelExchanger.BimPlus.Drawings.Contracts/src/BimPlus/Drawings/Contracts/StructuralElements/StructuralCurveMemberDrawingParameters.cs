/*
 * Holds a colour, a required CoordinateSystemAdjustment and one or more curves for drawing a curve
 * member.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using System;

namespace ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements
{
    public class StructuralCurveMemberDrawingParameters : IDrawingParameters
    {
        /// <summary>
        /// Guards curve and adjustment, then wraps the curve in a one-element array; a call with
        /// exactly one Curve binds here rather than to the params form.
        /// </summary>
        public StructuralCurveMemberDrawingParameters(UInt32 color, CoordinateSystemAdjustment coordinateSystemAdjustment, Curve curve)
        {
            Guard.IsNotNull(curve, nameof(curve));
            Guard.IsNotNull(coordinateSystemAdjustment, nameof(coordinateSystemAdjustment));

            Color = color;
            CoordinateSystemAdjustment = coordinateSystemAdjustment;
            Curves = new Curve[] { curve };
        }

        /// <summary>
        /// The array is null-guarded and checked by Guard.HasAtLeastNElements for at least one
        /// element, then stored as passed.
        /// </summary>
        public StructuralCurveMemberDrawingParameters(UInt32 color, CoordinateSystemAdjustment coordinateSystemAdjustment, params Curve[] curves)
        {
            Guard.IsNotNull(curves, nameof(curves));
            Guard.HasAtLeastNElements(curves, 1, nameof(curves));
            Guard.IsNotNull(coordinateSystemAdjustment, nameof(coordinateSystemAdjustment));

            Color = color;
            CoordinateSystemAdjustment = coordinateSystemAdjustment;
            Curves = curves;
        }

        public UInt32 Color { get; }

        public CoordinateSystemAdjustment CoordinateSystemAdjustment { get; }

        public Curve[] Curves { get; }
    }
}
