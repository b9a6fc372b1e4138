/*
 * Holds a triangulator result, in which each face loop holds indexes into Points. Neither list is
 * checked for null.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry.Triangulator
{
    public sealed class TriangulationThreeDResult
    {
        public TriangulationThreeDResult(IReadOnlyList<Point> points, IReadOnlyList<Face> faces)
        {
            Points = points;
            Faces = faces;
        }

        public IReadOnlyList<Face> Faces { get; }
        public IReadOnlyList<Point> Points { get; }
    }
}
