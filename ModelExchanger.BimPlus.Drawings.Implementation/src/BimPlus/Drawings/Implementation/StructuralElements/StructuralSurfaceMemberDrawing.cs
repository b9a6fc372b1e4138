/*
 * Draws a structural surface member as a Polyeder in the parameters' color. Shell members are
 * triangulated from their boundary curves by the injected mesh generator. Other members become one
 * planar face built from the loop's points, with each opening attached as an inner loop of that
 * face.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;
using System.Linq;
using ModelExchanger.BimPlus.Drawings.Implementation.Mesh;

#pragma warning disable S1200
// ReSharper disable once CheckNamespace
namespace ModelExchanger.BimPlus.Drawings.Implementation.StructuralElements
#pragma warning restore S1200
{
    /// <summary>
    /// The structural surface member drawing.
    /// </summary>
    public class StructuralSurfaceMemberDrawing : IDrawing<StructuralSurfaceMemberDrawingParameters>
    {
        private readonly IShellMeshGenerator meshGenerator;

        public StructuralSurfaceMemberDrawing(IShellMeshGenerator meshgen)
        {
            meshGenerator = meshgen.IsNotNull();
        }

        /// <summary>
        /// Draws the specified parameters.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>A <see cref="Polyeder"/>.</returns>
        public Polyeder Draw(StructuralSurfaceMemberDrawingParameters parameters)
        {
            parameters.IsNotNull();
            var result = new Polyeder(parameters.Color);


            // Openings are used only in the flat branch; the shell branch meshes the outer loop
            // curves alone.
            if (parameters.IsShell)
            {
                meshGenerator.GenerateMesh(parameters.Loop.Curves, result);
            }
            else
            {
                DrawFlat(parameters, result);
            }

            return result;
        }

        private void DrawFlat(StructuralSurfaceMemberDrawingParameters parameters, Polyeder result)
        {
            // AddVertex returns the indices of the new vertices, which form the outer boundary of
            // the single membrane face.
            var membraneVertices = result.AddVertex(parameters.Loop.Points.ToArray()).ToList();
            var membraneFaceIndex = result.AddFace(membraneVertices);
            // AddFace returns only an index, so the face object is looked up in Faces in order to
            // attach the opening loops to it.
            var membraneFace = result.Faces[membraneFaceIndex];
            foreach (var opening in parameters.Openings)
            {
                var loopVerteces = result.AddVertex(opening.Points.ToArray());
                // An opening that runs the same way as the outer loop is added reversed, so that
                // each hole winds against the outer boundary.
                if (parameters.Loop.HasSameOrientation(opening))
                {
                    membraneFace.AddLoopReversed(loopVerteces);
                }
                else
                {
                    membraneFace.AddLoop(loopVerteces);
                }
            }
        }
    }

}
