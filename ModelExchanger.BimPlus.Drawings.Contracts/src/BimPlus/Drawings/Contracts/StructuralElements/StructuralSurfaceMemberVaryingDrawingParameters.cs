/*
 * Surface-member drawing inputs with more than one thickness: a required first thickness and two
 * optional ones, a SurfaceDistributionVarying value, plus the Loop, eccentricity, alignment,
 * colour and opening loops.
 */
using Infrastructure.Geometry;
using Infrastructure.Geometry.Enums;
using System;
using System.Collections.Generic;
using UnitsNet;
using GarveNor.CodeContracts;

namespace ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements
{
    public class StructuralSurfaceMemberVaryingDrawingParameters : IDrawingParameters
    {
        public StructuralSurfaceMemberVaryingDrawingParameters(Loop loop, Length eccentricityEz, SurfaceDistributionVarying distribution,
            Length thickness1, Length? thickness2, Length? thickness3, SurfaceAlignment alignment, UInt32 color, IReadOnlyList<Loop> openings)
        {
            // Same checks as the constant-thickness surface member: openings and loop
            // null-guarded, alignment through Guard.IsDefined; distribution and thicknesses are
            // stored as passed.
            Guard.IsNotNull(openings, nameof(openings));
            Guard.IsNotNull(loop, nameof(loop));
            Guard.IsDefined(alignment, nameof(alignment));

            Loop = loop;
            EccentricityEz = eccentricityEz;
            Distribution = distribution;
            Thickness1 = thickness1;
            Thickness2 = thickness2;
            Thickness3 = thickness3;
            Alignment = alignment;
            Color = color;
            Openings = openings;
        }

        public Loop Loop { get; }

        public Length EccentricityEz { get; }

        public SurfaceDistributionVarying Distribution { get; }

        public Length Thickness1 { get; }

        /// <summary>
        /// Thickness2 and Thickness3 are nullable Lengths, so either may be absent while Thickness1
        /// is always set.
        /// </summary>
        public Length? Thickness2 { get; }

        public Length? Thickness3 { get; }

        public SurfaceAlignment Alignment { get; }

        public UInt32 Color { get; }

        public IReadOnlyList<Loop> Openings { get; }
    }
}
