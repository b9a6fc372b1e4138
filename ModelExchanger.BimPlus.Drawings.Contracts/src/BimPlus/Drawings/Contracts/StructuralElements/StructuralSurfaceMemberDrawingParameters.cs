/*
 * Holds what is needed to draw a surface member: its Loop, a shell flag, eccentricity and
 * thickness as Lengths, an alignment, a colour and a read-only list of opening loops.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Enums;
using System;
using System.Collections.Generic;
using UnitsNet;

namespace ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements
{
    public class StructuralSurfaceMemberDrawingParameters : IDrawingParameters
    {
        public StructuralSurfaceMemberDrawingParameters(Loop loop, Boolean isShell, Length eccentricityEz, Length thickness,
            SurfaceAlignment alignment, UInt32 color, IReadOnlyList<Loop> openings)
        {
            // openings and loop are null-guarded and alignment passes Guard.IsDefined before
            // anything is stored; the list itself is kept as passed.
            Guard.IsNotNull(openings, nameof(openings));
            Guard.IsNotNull(loop, nameof(loop));
            Guard.IsDefined(alignment, nameof(alignment));

            Loop = loop;
            IsShell = isShell;
            EccentricityEz = eccentricityEz;
            Thickness = thickness;
            Alignment = alignment;
            Color = color;
            Openings = openings;
        }

        public Loop Loop { get; }

        public Boolean IsShell { get; }

        public Length EccentricityEz { get; }

        public Length Thickness { get; }

        public SurfaceAlignment Alignment { get; }

        public UInt32 Color { get; }

        public IReadOnlyList<Loop> Openings { get; }
    }
}
