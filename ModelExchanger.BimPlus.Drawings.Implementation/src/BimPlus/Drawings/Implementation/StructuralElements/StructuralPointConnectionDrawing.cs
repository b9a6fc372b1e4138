/*
 * Draws a point connection as one cube at its origin, NodeCubeSize on each side (0.06 m by
 * default). The injected cube drawing adds the cube to a new polyeder in the connection's colour.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Basic;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;

namespace ModelExchanger.BimPlus.Drawings.Implementation.StructuralElements
{
    public class StructuralPointConnectionDrawing : IDrawing<StructuralPointConnectionDrawingParameters>
    {
        private readonly IDrawing<CubeDrawingParameters> _cubeDrawing;
        private readonly IGlobalDrawingParameters _globalDrawingParameters;

        public StructuralPointConnectionDrawing(IDrawing<CubeDrawingParameters> cubeDrawing, IGlobalDrawingParameters globalDrawingParameters)
        {
            Guard.IsNotNull(cubeDrawing, nameof(cubeDrawing));
            Guard.IsNotNull(globalDrawingParameters, nameof(globalDrawingParameters));
            _cubeDrawing = cubeDrawing;
            _globalDrawingParameters = globalDrawingParameters;
        }

        public Polyeder Draw(StructuralPointConnectionDrawingParameters parameters)
        {
            Guard.IsNotNull(parameters, nameof(parameters));
            var polyeder = new Polyeder(parameters.Color);
            // The cube's coordinate system is built from the origin point alone. The cube drawing
            // adds to polyeder, so its return value is not used.
            _cubeDrawing.Draw(new CubeDrawingParameters(polyeder, new CoordinateSystem(parameters.Origin), _globalDrawingParameters.NodeCubeSize));
            return polyeder;
        }
    }
}
