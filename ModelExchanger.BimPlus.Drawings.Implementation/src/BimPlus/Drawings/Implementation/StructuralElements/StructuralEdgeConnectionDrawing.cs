/*
 * Draws support symbols along a connection edge at positions spaced HingeSpread apart. Circular
 * edges use BeginAndEnd placement, and every other edge uses Middle. At each position the edge's
 * coordinate system is adjusted with LCSAdjustment. The injected support drawing then adds the
 * symbol for the six translation and rotation constraints into the shared result polyeder.
 */
using System.Linq;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using Infrastructure.Geometry.Enums;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Basic;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;

namespace ModelExchanger.BimPlus.Drawings.Implementation.StructuralElements
{
    public sealed class StructuralEdgeConnectionDrawing : IDrawing<StructuralEdgeConnectionDrawingParameters>
    {
        private readonly IGlobalDrawingParameters _globalDrawingParameters;
        private readonly IDrawing<SupportDrawingParameters> _supportDrawing;

        public StructuralEdgeConnectionDrawing(IGlobalDrawingParameters globalDrawingParameters, IDrawing<SupportDrawingParameters> supportDrawing)
        {
            Guard.IsNotNull(globalDrawingParameters, nameof(globalDrawingParameters));
            Guard.IsNotNull(supportDrawing, nameof(supportDrawing));
            _globalDrawingParameters = globalDrawingParameters;
            _supportDrawing = supportDrawing;
        }

        public Polyeder Draw(StructuralEdgeConnectionDrawingParameters parameters)
        {
            Guard.IsNotNull(parameters, nameof(parameters));
            Polyeder result = new Polyeder(parameters.Color);
            // Only the two circle types, Circle3Points and CircleCenterPoint, select BeginAndEnd.
            // Lines and any other curve type fall back to Middle.
            var pc = parameters.Edge is Circle3Points || parameters.Edge is CircleCenterPoint
                ? PositionControl.BeginAndEnd
                : PositionControl.Middle;

            var hingePositions = parameters.Edge.GetPositions(_globalDrawingParameters.HingeSpread.Meters, pc).ToArray();

            foreach (var position in hingePositions)
            {
                var cs = parameters.Edge.GetCoordinateSystemOnRelativePosition(position, parameters.LCSAdjustment);
                // result travels inside the parameters, so each support is added to the same
                // polyeder. The return value of Draw is not used.
                var supportDrawingParameters = new SupportDrawingParameters(result, cs, parameters.TranslationX,
                    parameters.RotationX, parameters.TranslationY, parameters.RotationY,
                    parameters.TranslationZ, parameters.RotationZ);
                _supportDrawing.Draw(supportDrawingParameters);
            }

            return result;
        }
    }
}
