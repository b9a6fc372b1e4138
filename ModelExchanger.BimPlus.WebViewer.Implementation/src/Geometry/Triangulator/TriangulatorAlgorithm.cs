/*
 * Tessellates 2D loops into triangles with LibTessDotNet. Each loop becomes one contour of a Tess
 * instance, and the tessellator runs with the even-odd rule. Its output vertices and flat element
 * array are then copied into Vertex2D objects and three-index faces.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using LibTessDotNet;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry.Triangulator
{
    public sealed class TriangulatorAlgorithm : ITriangulatorAlgorithm
    {
        public TriangulationTwoDResult Triangulate(IReadOnlyList<IReadOnlyList<int>> loops, IReadOnlyList<Vertex2D> twoDVertices)
        {
            GuardTriangulateTwoDArguments(loops, twoDVertices);

            var tess = SetupTessellationData(loops, twoDVertices);
            // Under the even-odd rule, an area enclosed by an odd number of loops is filled, so a
            // loop lying inside another becomes a hole. Polygons with a size of 3 yields triangles
            // only.
            tess.Tessellate(WindingRule.EvenOdd, ElementType.Polygons, 3);
            return ProcessTessellationResult(tess);
        }

        private static TriangulationTwoDResult ProcessTessellationResult(Tess tess)
        {
            // The tessellator's vertex list can differ from the input, for example where contours
            // cross, so face indexes refer to this list and not to twoDVertices.
            var vertices2d = tess.Vertices.Select(vertex => new Vertex2D(vertex.Position.X, vertex.Position.Y)).ToArray();

            int elementCount = tess.ElementCount;
            var faces = new List<Face>(elementCount);
            for (int i = 0; i < elementCount; i++)
            {
                // Triangle i takes Elements[3i] through Elements[3i+2]; for i = 2 that is entries
                // 6, 7 and 8.
                faces.Add(new Face(new[] { tess.Elements[i * 3], tess.Elements[i * 3 + 1], tess.Elements[i * 3 + 2] }));
            }

            return new TriangulationTwoDResult(vertices2d, faces);
        }

        private static Tess SetupTessellationData(IReadOnlyList<IReadOnlyList<int>> loops, IReadOnlyList<Vertex2D> twoDVertices)
        {
            var tess = new Tess();
            foreach (var loop in loops)
            {
                var contour = new ContourVertex[loop.Count];
                for (int i = 0; i < loop.Count; ++i)
                {
                    // Coordinates are narrowed to float, and z is fixed at 0 because the input is
                    // planar.
                    contour[i].Position = new Vec3((float) twoDVertices[loop[i]].CoordinateX, (float) twoDVertices[loop[i]].CoordinateY, 0);
                    contour[i].Data = $"something{i}";
                }

                tess.AddContour(contour);
            }

            return tess;
        }

        private static void GuardTriangulateTwoDArguments(IReadOnlyList<IReadOnlyList<int>> loops, IReadOnlyList<Vertex2D> twoDVertices)
        {
            Guard.IsNotNull(loops, nameof(loops));
            // Requires at least one loop and at least three 2D vertices.
            Guard.HasAtLeastNElements(loops, 1, nameof(loops));
            Guard.IsNotNull(twoDVertices, nameof(twoDVertices));
            Guard.HasAtLeastNElements(twoDVertices, 3, nameof(twoDVertices));
        }
    }
}
