/*
 * The sealed moment variant of StructuralCurveLoadDrawingParameters; it adds no members and hands
 * every argument, including the optional coordinateSystemAdjustment, unchanged to the base
 * constructor and its checks.
 */
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using Infrastructure.Geometry.Enums;

namespace ModelExchanger.BimPlus.Drawings.Contracts.Loads
{
    public sealed class StructuralCurveMomentDrawingParameters : StructuralCurveLoadDrawingParameters
    {
        public StructuralCurveMomentDrawingParameters(Curve curve, uint color, double scale, Axis direction, Origin origin, double value1, double? value2, bool isLocalCoordinateSystem, bool isProjection, double loadCaseMaxValue, CoordinateSystemAdjustment coordinateSystemAdjustment = null)
            : base(curve, color, scale, direction, origin, value1, value2, isLocalCoordinateSystem, isProjection, loadCaseMaxValue, coordinateSystemAdjustment)
        {
        }
    }
}
