/*
 * Draws support symbols along a curve segment, at relative positions spaced HingeSpread apart and
 * placed with Middle. At each position the segment's coordinate system is taken with the requested
 * adjustment. The injected support drawing then adds its symbol for all six translation and
 * rotation constraints into the one result polyeder, which Draw returns.
 */
using System.Linq;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using Infrastructure.Geometry.Enums;
using ModelExchanger.BimPlus.Drawings.Contracts;
using Guard = GarveNor.CodeContracts.Guard;
using ModelExchanger.BimPlus.Drawings.Contracts.Basic;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;

namespace ModelExchanger.BimPlus.Drawings.Implementation.StructuralElements
{
    public sealed class StructuralCurveConnectionDrawing : IDrawing<StructuralCurveConnectionDrawingParameters>
    {
        private readonly IGlobalDrawingParameters _globalDrawingParameters;
        private readonly IDrawing<SupportDrawingParameters> _supportDrawing;

        public StructuralCurveConnectionDrawing(IGlobalDrawingParameters globalDrawingParameters,
            IDrawing<SupportDrawingParameters> supportDrawing)
        {
            // Guard.IsNotNull returns the checked value, so the check and the field assignment
            // happen in one step.
            _globalDrawingParameters = Guard.IsNotNull(globalDrawingParameters, nameof(globalDrawingParameters));
            _supportDrawing = Guard.IsNotNull(supportDrawing, nameof(supportDrawing));
        }

        public Polyeder Draw(StructuralCurveConnectionDrawingParameters parameters)
        {
            Guard.IsNotNull(parameters, nameof(parameters));
            var result = new Polyeder(parameters.Color);
            var hingePositions = parameters.Segment.GetPositions(_globalDrawingParameters.HingeSpread.Meters,
                PositionControl.Middle).ToArray();
            foreach (var position in hingePositions)
            {
                var cs = parameters.Segment.GetCoordinateSystemOnRelativePosition(position, parameters.CoordinateSystemAdjustment);
                // Passing result makes the support drawing add its geometry to this polyeder. That
                // is why the return value of the Draw call below is not used.
                var supportDrawingParameters = new SupportDrawingParameters(result, cs,
                    parameters.TranslationX, parameters.RotationX, parameters.TranslationY, parameters.RotationY,
                    parameters.TranslationZ, parameters.RotationZ);
                _supportDrawing.Draw(supportDrawingParameters);
            }

            return result;
        }
    }
}
