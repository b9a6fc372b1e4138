/*
 * Holds a colour, a coordinate-system adjustment, an array of curves and left and right widths as
 * UnitsNet Lengths for drawing a curve-member rib; nothing is checked and the array is kept as
 * passed.
 */
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using System;
using UnitsNet;

namespace ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements
{
    public class StructuralCurveMemberRibDrawingParameters : IDrawingParameters
    {
        public StructuralCurveMemberRibDrawingParameters(UInt32 color, Curve[] curves, Length widthLeft, Length widthRight, CoordinateSystemAdjustment coordinateSystemAdjustment)
        {
            Color = color;
            CoordinateSystemAdjustment = coordinateSystemAdjustment;
            Curves = curves;
            WidthLeft = widthLeft;
            WidthRight = widthRight;
        }

        public UInt32 Color { get; }

        public CoordinateSystemAdjustment CoordinateSystemAdjustment { get; }

        public Curve[] Curves { get; }

        public Length WidthLeft { get; }

        public Length WidthRight { get; }
    }
}
