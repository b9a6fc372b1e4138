/*
 * Adds a cube of parameters.Size at parameters.CoordinateSystem to the supplied polyeder and
 * returns that same polyeder, so it can collect further shapes.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.Basic;

namespace ModelExchanger.BimPlus.Drawings.Implementation.Basic
{
    public sealed class CubeDrawing : IDrawing<CubeDrawingParameters>
    {
        public Polyeder Draw(CubeDrawingParameters parameters)
        {
            parameters.IsNotNull(nameof(parameters));

            var result = parameters.Polyeder;

            result.AddThreeDCube(parameters.CoordinateSystem, parameters.Size);

            return result;
        }
    }
}
