/*
 * Draws hinge circles along a surface edge curve, spaced HingeSpread (1 m by default) apart.
 * Curves no longer than the spread get their hinges placed with Middle; longer curves are placed
 * from Begin. At each relative position the curve's coordinate system is reoriented with SwapXYZ
 * and a circle of HingeSize radius is added. The circle's thickness is half the line thickness.
 */
using System.Linq;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Enums;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;

namespace ModelExchanger.BimPlus.Drawings.Implementation.StructuralElements
{
    public class RelConnectsSurfaceEdgeDrawing : IDrawing<RelConnectsSurfaceEdgeDrawingParameters>
    {
        private readonly IGlobalDrawingParameters _globalDrawingParameters;

        public RelConnectsSurfaceEdgeDrawing(IGlobalDrawingParameters globalDrawingParameters)
        {
            Guard.IsNotNull(globalDrawingParameters, nameof(globalDrawingParameters));
            _globalDrawingParameters = globalDrawingParameters;
        }

        public Polyeder Draw(RelConnectsSurfaceEdgeDrawingParameters parameters)
        {
            Guard.IsNotNull(parameters, nameof(parameters));

            Polyeder result = new Polyeder(parameters.Color);

            // For example, a 0.8 m edge uses Middle and a 3 m edge uses Begin. Both are compared
            // in metres.
            PositionControl pc = parameters.Curve.Length() <= _globalDrawingParameters.HingeSpread.Meters
                ? PositionControl.Middle
                : PositionControl.Begin;

            double[] hingePositions = parameters.Curve.GetPositions(_globalDrawingParameters.HingeSpread.Meters, pc).ToArray();

            foreach (double position in hingePositions)
            {
                CoordinateSystem cs = parameters.Curve.GetCoordinateSystemOnRelativePosition(position);
                // The last three arguments are passed by position as 1, 0 and 100, not by name.
                result.AddThreeDCircle(cs.SwapXYZ(), _globalDrawingParameters.HingeSize,
                    _globalDrawingParameters.LineThickness / 2, 1, 0, 100);
            }

            return result;
        }
    }
}
