/*
 * Holds a Polyeder, a Curve and a diameter as read-only inputs for drawing a cylinder.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;

namespace ModelExchanger.BimPlus.Drawings.Contracts.Basic
{
    public class CylinderDrawingParameters : IDrawingParameters
    {
        public CylinderDrawingParameters(
            Polyeder polyeder,
            Curve curve,
            UnitsNet.Length diameter)
        {
            // Guard.IsNotNull returns its argument, so each check and its assignment happen in one
            // step; diameter is stored unchecked.
            Polyeder = Guard.IsNotNull(polyeder, nameof(polyeder));
            Curve = Guard.IsNotNull(curve, nameof(curve));
            Diameter = diameter;
        }

        public Polyeder Polyeder { get; }

        public Curve Curve { get; }

        public UnitsNet.Length Diameter { get; }
    }
}
