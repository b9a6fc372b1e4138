/*
 * Holds the inputs for drawing an arrow: a Polyeder, a CoordinateSystem, a scale factor and two
 * flags for curving around the origin and for its turning sense, all fixed at construction.
 */
using Infrastructure.Geometry;

namespace ModelExchanger.BimPlus.Drawings.Contracts.Basic
{
    public sealed class ArrowDrawingParameters : IDrawingParameters
    {
        /// <summary>
        /// Stores every argument as given, with no null or range checks.
        /// </summary>
        public ArrowDrawingParameters(
            Polyeder polyeder,
            CoordinateSystem coordinateSystem,
            double scale,
            bool isCurvedAroundOrigin,
            bool isClockwiseAroundOrigin)
            {
                CoordinateSystem = coordinateSystem;
                Scale = scale;
                Polyeder = polyeder;
                IsCurvedAroundOrigin = isCurvedAroundOrigin;
                IsClockwiseAroundOrigin = isClockwiseAroundOrigin;
            }

        /// <summary>
        /// Straight-arrow shorthand that forwards to the full constructor with isCurvedAroundOrigin
        /// false and isClockwiseAroundOrigin true.
        /// </summary>
        public ArrowDrawingParameters(
            Polyeder polyeder,
            CoordinateSystem coordinateSystem,
            double scale)
            : this(polyeder, coordinateSystem, scale, false, true)
        {
        }

        public Polyeder Polyeder { get; }

        public CoordinateSystem CoordinateSystem { get; }

        public double Scale { get; }

        public bool IsCurvedAroundOrigin { get; }

        public bool IsClockwiseAroundOrigin { get; }
    }
}
