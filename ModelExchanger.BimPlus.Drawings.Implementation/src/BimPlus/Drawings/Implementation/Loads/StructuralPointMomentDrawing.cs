/*
 * Builds a new polyeder in parameters.Color and fills it with arrows through the injected arrow
 * drawing. Each call passes true and parameters.Clockwise besides the polyeder, the system and the
 * scale. ParametersForOnEdge selects one arrow at parameters.Point; otherwise arrows are repeated
 * along parameters.Curve. Every coordinate system gets parameters.Direction as its Z axis as the
 * last step.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using Infrastructure.Geometry.Enums;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Basic;
using ModelExchanger.BimPlus.Drawings.Contracts.Loads;

namespace ModelExchanger.BimPlus.Drawings.Implementation.Loads
{
    public class StructuralPointMomentDrawing : IDrawing<StructuralPointMomentDrawingParameters>
    {
        private readonly IGlobalDrawingParameters globalDrawingParameters;
        private readonly IDrawing<ArrowDrawingParameters> arrowDrawing;

        public StructuralPointMomentDrawing(IDrawing<ArrowDrawingParameters> arrowDrawing)
        {
            this.arrowDrawing = arrowDrawing.IsNotNull(nameof(arrowDrawing));
        }

        public Polyeder Draw(StructuralPointMomentDrawingParameters parameters)
        {
            parameters.IsNotNull(nameof(parameters));

            var result = new Polyeder(parameters.Color);

            if (parameters.ParametersForOnEdge)
            {
                this.DrawOnEdge(parameters, result);
            }
            else
            {
                this.DrawOnBeam(parameters, result);
            }

            return result;
        }

        private void DrawOnEdge(StructuralPointMomentDrawingParameters parameters, Polyeder result)
        {
            // ChangeOrientation receives the current X axis and the adjustment before Direction is
            // set as Z, so Direction always decides the final Z axis.
            var cs = new CoordinateSystem(parameters.Point);
            if (parameters.CoordinateSystemAdjustment != null)
            {
                cs = cs.ChangeOrientation(cs.X, parameters.CoordinateSystemAdjustment);
            }

            cs = cs.SetAxisAsZ(parameters.Direction);

            this.arrowDrawing.Draw(new ArrowDrawingParameters(result, cs, parameters.Scale, true, parameters.Clockwise));
        }

        private void DrawOnBeam(StructuralPointMomentDrawingParameters parameters, Polyeder result)
        {
            // The same position rule as for point actions applies. A null Repeat means one arrow,
            // and a null DeltaX keeps all repeats in place. Absolute positions are divided by the
            // curve length, and FromEnd mirrors the fraction, so 0.25 becomes 0.75.
            int repeat = parameters.Repeat ?? 1;
            double deltaX = parameters.DeltaX ?? 0;
            double curveLength = parameters.Curve.Length();
            for (var i = 0; i < repeat; i++)
            {
                var position = parameters.PositionX + i * deltaX;
                if (!parameters.IsRelative)
                {
                    position /= curveLength;
                }

                if (parameters.Origin == Origin.FromEnd)
                {
                    position = 1 - position;
                }

                CoordinateSystem cs;

                // With an adjustment, the system is taken from the curve itself at that relative
                // position, so it follows the local orientation of the curve. Without one, a
                // system is created from the point alone.
                if (parameters.CoordinateSystemAdjustment != null)
                {
                    cs = parameters.Curve.GetCoordinateSystemOnRelativePosition(position, parameters.CoordinateSystemAdjustment);
                }
                else
                {
                    var point = parameters.Curve.GetPointOnPosition(position);
                    cs = new CoordinateSystem(point);
                }

                cs = cs.SetAxisAsZ(parameters.Direction);

                this.arrowDrawing.Draw(new ArrowDrawingParameters(result, cs, parameters.Scale, true, parameters.Clockwise));
            }
        }
    }
}
