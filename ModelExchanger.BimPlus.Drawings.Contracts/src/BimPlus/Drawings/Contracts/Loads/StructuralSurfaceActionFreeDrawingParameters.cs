/*
 * Holds the inputs for drawing a free surface action: a Loop, a SurfaceDistribution, a direction,
 * a drawing scale and one to three values.
 */
using Infrastructure.Geometry;
using Infrastructure.Geometry.Enums;

namespace ModelExchanger.BimPlus.Drawings.Contracts.Loads
{
    public class StructuralSurfaceActionFreeDrawingParameters : IDrawingParameters
    {
        /// <summary>
        /// No argument is checked; value2 and value3 default to null, so a caller with a single
        /// value passes only value.
        /// </summary>
        public StructuralSurfaceActionFreeDrawingParameters(Loop loop, SurfaceDistribution distribution, Axis direction, double scale, double value, double? value2 = null, double? value3 = null)
        {
            Loop = loop;
            Distribution = distribution;
            Direction = direction;
            Scale = scale;
            Value = value;
            Value2 = value2;
            Value3 = value3;
        }

        public Loop Loop { get; }

        public SurfaceDistribution Distribution { get; }

        public Axis Direction { get; }

        public double Value { get; }

        public double? Value2 { get; }

        public double? Value3 { get; }

        public double Scale { get; }
    }
}
