/*
 * Draws arrows along every curve of parameters.Loop into one new polyeder colored from the
 * parameters. Each curve is divided at steps of ArrowSpread times Scale, in meters, with elastic
 * position control. An arrow is drawn at each step with parameters.Direction as its Z axis. The
 * tail point of every arrow is collected in loop order, and once all curves are done the tails are
 * joined in one AddThreeDRectangles call.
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
    public class StructuralSurfaceActionDrawing : IDrawing<StructuralSurfaceActionDrawingParameters>
    {
        private readonly IGlobalDrawingParameters _globalDrawingParameters;
        private readonly IDrawing<ArrowDrawingParameters> _arrowDrawing;

        public StructuralSurfaceActionDrawing(IGlobalDrawingParameters globalDrawingParameters, IDrawing<ArrowDrawingParameters> arrowDrawing)
        {
            _arrowDrawing = arrowDrawing.IsNotNull(nameof(arrowDrawing));
            globalDrawingParameters.IsNotNull(nameof(globalDrawingParameters));
            _globalDrawingParameters = globalDrawingParameters;
        }

        public Polyeder Draw(StructuralSurfaceActionDrawingParameters parameters)
        {
            parameters.IsNotNull(nameof(parameters));

            var result = new Polyeder(parameters.Color);

            var cornerPoints = new List<Point>();

            // The tail offset is ArrowHeight times Scale along Z, the same height at which the
            // straight arrow's shaft ends. For example, height 3 puts the tail at z = 3, matching
            // the end of the shaft.
            var tailPointDistance = new Vector(Length.Zero, Length.Zero, _globalDrawingParameters.ArrowHeight) * parameters.Scale;

            foreach (Curve curve in parameters.Loop.Curves)
            {
                var positions = curve.GetPositions((_globalDrawingParameters.ArrowSpread * parameters.Scale).Meters, PositionControl.Elastic).ToList();
                foreach (var position in positions)
                {
                    var point = curve.GetPointOnPosition(position);
                    var cs = new CoordinateSystem(point);

                    if (parameters.CoordinateSystemAdjustment != null)
                    {
                        cs = cs.ChangeOrientation(cs.X, parameters.CoordinateSystemAdjustment);
                    }

                    cs = cs.SetAxisAsZ(parameters.Direction);

                    _arrowDrawing.Draw(new ArrowDrawingParameters(result, cs, parameters.Scale));

                    // Points are appended curve by curve and, within a curve, in position order,
                    // and AddThreeDRectangles receives them in that order.
                    cornerPoints.Add(cs.Transform(tailPointDistance));
                }
            }

            result.AddThreeDRectangles(cornerPoints.ToArray(), _globalDrawingParameters.ArrowTailThickness, _globalDrawingParameters.ArrowTailThickness, true);

            return result;
        }
    }
}
