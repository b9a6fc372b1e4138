/*
 * Builds a Polyeder with one flat face bounded by the loop's points, and adds each opening as an
 * inner loop of that face; no mesh generator is involved.
 */
using System.Linq;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;

namespace ModelExchanger.BimPlus.Drawings.Implementation.StructuralElements
{
    #pragma warning disable S1200
    /// <summary>
    /// The structural surface member varying drawing.
    /// </summary>
    public sealed class StructuralSurfaceMemberVaryingDrawing : IDrawing<StructuralSurfaceMemberVaryingDrawingParameters>
    #pragma warning restore S1200
    {
        /// <summary>
        /// Draws the specified parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>A <see cref="Polyeder"/>.</returns>
        public Polyeder Draw(StructuralSurfaceMemberVaryingDrawingParameters parameters)
        {
            parameters.IsNotNull();

            var result = new Polyeder(parameters.Color);
            var membraneVertices = result.AddVertex(parameters.Loop.Points.ToArray());
            var membraneFaceIndex = result.AddFace(membraneVertices);
            // AddFace returns an index, so the face is fetched from Faces to receive the opening
            // loops.
            var membraneFace = result.Faces[membraneFaceIndex];
            foreach (var opening in parameters.Openings)
            {
                var loopVerteces = result.AddVertex(opening.Points.ToArray());
                // Openings oriented like the outer loop are added reversed, so that every hole
                // winds against the boundary.
                if (parameters.Loop.HasSameOrientation(opening))
                {
                    membraneFace.AddLoopReversed(loopVerteces);
                }
                else
                {
                    membraneFace.AddLoop(loopVerteces);
                }
            }
            return result;
        }
    }
}
