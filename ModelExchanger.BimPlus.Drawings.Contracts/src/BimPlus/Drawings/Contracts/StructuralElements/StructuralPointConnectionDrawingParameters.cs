/*
 * Builds the connection's Origin Point from three Length coordinates and stores a colour, which,
 * unlike Origin, can be reassigned later.
 */
using Infrastructure.Geometry;
using System;
using UnitsNet;

namespace ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements
{
    public class StructuralPointConnectionDrawingParameters : IDrawingParameters
    {
        public StructuralPointConnectionDrawingParameters(Length x, Length y, Length z, UInt32 color)
        {
            Color = color;
            Origin = new Point(x, y, z);
        }

        public Point Origin { get; }

        public UInt32 Color { get; set; }
    }
}
