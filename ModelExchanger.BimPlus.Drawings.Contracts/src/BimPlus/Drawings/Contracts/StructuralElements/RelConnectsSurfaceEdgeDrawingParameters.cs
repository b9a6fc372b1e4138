/*
 * Pairs a Curve with a colour for drawing a surface-edge connection; neither argument is checked.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry.Curves;
using System;

namespace ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements
{
    public class RelConnectsSurfaceEdgeDrawingParameters : IDrawingParameters
    {
        public RelConnectsSurfaceEdgeDrawingParameters(Curve curve, UInt32 color)
        {
            Curve = curve;
            Color = color;
        }

        public Curve Curve { get; }

        public UInt32 Color { get; }
    }
}
