/*
 * Builds a new polyeder in parameters.Color and fills it with arrows through the injected arrow
 * drawing. ParametersForOnEdge selects a single arrow at parameters.Point; otherwise one or more
 * arrows are placed along parameters.Curve. For each arrow, a coordinate system is built at the
 * target point and optionally reoriented by the adjustment. It then gets parameters.Direction as
 * its Z axis, the axis along which ArrowDrawing lays out the arrow.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Enums;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Basic;
using ModelExchanger.BimPlus.Drawings.Contracts.Loads;

namespace ModelExchanger.BimPlus.Drawings.Implementation.Loads
{
    public class StructuralPointActionDrawing : IDrawing<StructuralPointActionDrawingParameters>
    {
        private readonly IDrawing<ArrowDrawingParameters> _arrowDrawing;

        public StructuralPointActionDrawing(IDrawing<ArrowDrawingParameters> arrowDrawing)
        {
            _arrowDrawing = arrowDrawing.IsNotNull(nameof(arrowDrawing));
        }

        public Polyeder Draw(StructuralPointActionDrawingParameters parameters)
        {
            var polyeder = new Polyeder(parameters.Color);
            if (parameters.ParametersForOnEdge)
            {
                DrawOnNode(polyeder, parameters);
            }
            else
            {
                DrawOnBeam(polyeder, parameters);
            }

            return polyeder;
        }

        private void DrawOnBeam(Polyeder polyeder, StructuralPointActionDrawingParameters parameters)
        {
            // A null Repeat draws one arrow, and a null DeltaX puts every repeat at the same
            // position. Positions are turned into a fraction of the curve. For example, PositionX
            // 2, DeltaX 1 and a length of 10 give 0.3 for i = 1, or 0.7 when measured from the
            // end.
            int repeat = parameters.Repeat ?? 1;
            double deltaX = parameters.DeltaX ?? 0;
            double curveLength = parameters.Curve.Length();
            for (int i = 0; i < repeat; i++)
            {
                double position = parameters.PositionX + i * deltaX;
                if (!parameters.IsRelative)
                {
                    position /= curveLength;
                }

                if (parameters.Origin == Origin.FromEnd)
                {
                    position = 1 - position;
                }

                var point = parameters.Curve.GetPointOnPosition(position);

                CoordinateSystem cs = new CoordinateSystem(point);

                if (parameters.CoordinateSystemAdjustment != null)
                {
                    cs = cs.ChangeOrientation(cs.X, parameters.CoordinateSystemAdjustment);
                }

                // Direction is applied after the adjustment, so it decides the final arrow axis
                // whatever the adjustment did.
                cs = cs.SetAxisAsZ(parameters.Direction);

                var arrowDrawingParameters = new ArrowDrawingParameters(polyeder, cs, parameters.Scale);

                _arrowDrawing.Draw(arrowDrawingParameters);
            }
        }

        private void DrawOnNode(Polyeder polyeder, StructuralPointActionDrawingParameters parameters)
        {
            var coordinateSystem = new CoordinateSystem(parameters.Point);

            if (parameters.CoordinateSystemAdjustment != null)
            {
                coordinateSystem = coordinateSystem.ChangeOrientation(coordinateSystem.X, parameters.CoordinateSystemAdjustment);
            }

            coordinateSystem = coordinateSystem.SetAxisAsZ(parameters.Direction);

            var arrowDrawingParameters = new ArrowDrawingParameters(polyeder, coordinateSystem, parameters.Scale);

            _arrowDrawing.Draw(arrowDrawingParameters);
        }
    }
}
