/*
 * Wraps an array of curve segments for drawing a curve edge; the array is stored as given, without
 * checks.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry.Curves;

namespace ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements
{
    public class StructuralCurveEdgeDrawingParameters : IDrawingParameters
    {
        public StructuralCurveEdgeDrawingParameters(Curve[] segments)
        {
            Segments = segments;
        }

        public Curve[] Segments { get; }
    }
}
