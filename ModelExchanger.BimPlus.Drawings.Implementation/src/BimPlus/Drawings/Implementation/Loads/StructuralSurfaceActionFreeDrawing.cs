/*
 * Draws arrows along every curve of parameters.Loop into a new green polyeder, but only for a
 * trapezoidal distribution. Each curve is divided at steps of ArrowSpread times Scale, in meters,
 * with elastic control. Each step gets an arrow whose Z axis is parameters.Direction. Two point
 * lists are filled per arrow, one at the tail and one at the arrow origin. Each list is joined by
 * its own AddThreeDRectangles call after all curves are done.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using Infrastructure.Geometry.Enums;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Basic;
using ModelExchanger.BimPlus.Drawings.Contracts.Loads;
using UnitsNet;

namespace ModelExchanger.BimPlus.Drawings.Implementation.Loads
{
    public class StructuralSurfaceActionFreeDrawing : IDrawing<StructuralSurfaceActionFreeDrawingParameters>
    {
        private readonly IGlobalDrawingParameters _globalDrawingParameters;
        private readonly IDrawing<ArrowDrawingParameters> _arrowDrawing;

        public StructuralSurfaceActionFreeDrawing(IGlobalDrawingParameters globalDrawingParameters, IDrawing<ArrowDrawingParameters> arrowDrawing)
        {
            _arrowDrawing = arrowDrawing.IsNotNull(nameof(arrowDrawing));
            globalDrawingParameters.IsNotNull(nameof(globalDrawingParameters));
            _globalDrawingParameters = globalDrawingParameters;
        }

        public Polyeder Draw(StructuralSurfaceActionFreeDrawingParameters parameters)
        {
            parameters.IsNotNull(nameof(parameters));

            // Any other distribution returns a green polyeder with no geometry added rather than
            // null.
            if (parameters.Distribution != SurfaceDistribution.Trapezoidal)
            {
                return new Polyeder((uint)System.Drawing.Color.Green.ToArgb());
            }

            var result = new Polyeder((uint)System.Drawing.Color.Green.ToArgb());
            var cornerPointsA = new List<Point>();
            var cornerPointsZ = new List<Point>();
            var tailPointDistance = new Vector(Length.Zero, Length.Zero, _globalDrawingParameters.ArrowHeight) * parameters.Scale;
            foreach (Curve curve in parameters.Loop.Curves)
            {
                var positions = curve.GetPositions((_globalDrawingParameters.ArrowSpread * parameters.Scale).Meters, PositionControl.Elastic).ToList();
                foreach (var position in positions)
                {
                    var point = curve.GetPointOnPosition(position);
                    var cs = new CoordinateSystem(point);

                    cs = cs.SetAxisAsZ(parameters.Direction);

                    _arrowDrawing.Draw(new ArrowDrawingParameters(result, cs, parameters.Scale));

                    // cornerPointsA holds the tail points, ArrowHeight times Scale up each arrow's
                    // Z axis. cornerPointsZ holds the arrow origins, where the straight
                    // ArrowDrawing places the pyramid tip. Together the two joins link the far and
                    // near ends of the arrows.
                    cornerPointsA.Add(cs.Transform(tailPointDistance));
                    cornerPointsZ.Add(cs.Origin);
                }
            }

            result.AddThreeDRectangles(cornerPointsA.ToArray(), _globalDrawingParameters.ArrowTailThickness, _globalDrawingParameters.ArrowTailThickness, true);
            result.AddThreeDRectangles(cornerPointsZ.ToArray(), _globalDrawingParameters.ArrowTailThickness, _globalDrawingParameters.ArrowTailThickness, true);

            return result;
        }
    }
}
