/*
 * Bundles a Polyeder with a Curve, a CoordinateSystemAdjustment and a UnitsNet Length size as
 * read-only inputs for drawing along a curve.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;

namespace ModelExchanger.BimPlus.Drawings.Contracts.Basic
{
    public class CurveDrawingParameters : IDrawingParameters
    {
        public CurveDrawingParameters(
            Polyeder polyeder,
            Curve curve,
            CoordinateSystemAdjustment adjustment,
            UnitsNet.Length size)
        {
            // Only polyeder and curve are guarded; adjustment and size are stored exactly as
            // passed.
            Guard.IsNotNull(polyeder, nameof(polyeder));
            Guard.IsNotNull(curve, nameof(curve));

            Polyeder = polyeder;
            Curve = curve;
            Adjustment = adjustment;
            Size = size;
        }

        public Polyeder Polyeder { get; }

        public Curve Curve { get; }

        public CoordinateSystemAdjustment Adjustment { get; }

        public UnitsNet.Length Size { get; }
    }
}
