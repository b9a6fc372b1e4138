/*
 * Triangulates one polygon face of a 3D mesh. Faces with three or four vertex indexes are returned
 * unchanged. Larger faces go through a fixed chain: the filter gives each loop its own copy of its
 * vertices, those points are projected to 2D, the 2D algorithm tessellates the loops, and the
 * resulting 2D vertices are lifted back to 3D with the filtered points as reference.
 * TriangulationTwoDResult carries the algorithm's vertices and faces between the last two steps.
 */
using System.Collections.Generic;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry.Triangulator
{
    public sealed class TriangulationTwoDResult
    {
        public TriangulationTwoDResult(IReadOnlyList<Vertex2D> vertices, IReadOnlyList<Face> faces)
        {
            Vertices = vertices;
            Faces = faces;
        }

        public IReadOnlyList<Face> Faces { get; }

        public IReadOnlyList<Vertex2D> Vertices { get; }
    }

    public sealed class Triangulator : ITriangulator
    {
        private readonly IFaceTwoDToThreeDConverter toThreeDConverter;
        private readonly ITriangulatorAlgorithm triangulatorAlgorithm;
        private readonly IFaceThreeDToTwoDConverter faceThreeDToTwoDConverter;
        private readonly ITriangulatorFilter triangulatorFilter;

        public Triangulator(
            ITriangulatorAlgorithm triangulatorAlgorithm,
            IFaceThreeDToTwoDConverter faceThreeDToTwoDConverter,
            IFaceTwoDToThreeDConverter toThreeDConverter,
            ITriangulatorFilter triangulatorFilter)
        {
            this.toThreeDConverter = toThreeDConverter;
            this.triangulatorFilter = triangulatorFilter;
            this.triangulatorAlgorithm = Guard.IsNotNull(triangulatorAlgorithm, nameof(triangulatorAlgorithm));
            this.faceThreeDToTwoDConverter = Guard.IsNotNull(faceThreeDToTwoDConverter, nameof(faceThreeDToTwoDConverter));
        }

        public TriangulationThreeDResult Triangulate(IReadOnlyList<Point> vertices, Face originalFace)
        {
            GuardArguments(vertices, originalFace);

            // The pass-through result reuses the input vertex list, so its face still indexes the
            // caller's vertices. A quad is not split into two triangles.
            if (originalFace.VertexIndexes.Count == 3 || originalFace.VertexIndexes.Count == 4)
            {
                return new TriangulationThreeDResult(vertices, new[] { originalFace });
            }

            return Process(vertices, originalFace);
        }

        private TriangulationThreeDResult Process(IReadOnlyList<Point> vertices, Face originalFace)
        {
            // Only originalFace.Loops drives the remaining steps; VertexIndexes is used just for
            // the size test above.
            var (newVertices, newLoops) = triangulatorFilter.Filter(originalFace.Loops, vertices);

            var twoDVertices = faceThreeDToTwoDConverter.TransformPointsToTwoD(newVertices);

            var result = triangulatorAlgorithm.Triangulate(newLoops, twoDVertices);

            var newPoints = toThreeDConverter.TransformToThreeD(result.Vertices, newVertices);
            // These faces index newPoints, not the input vertex list, so callers must read
            // vertices and faces from the same result.
            return new TriangulationThreeDResult(newPoints, result.Faces);
        }

        private static void GuardArguments(IReadOnlyList<Point> vertices, Face originalFace)
        {
            Guard.IsNotNull(vertices, nameof(vertices));
            Guard.IsNotNull(originalFace, nameof(originalFace));
            // At least three vertices are required, even for faces that are passed through
            // unchanged.
            Guard.HasAtLeastNElements(vertices, 3, nameof(vertices));
        }
    }
}
