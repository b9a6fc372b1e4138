using System.Collections.Generic;
using Infrastructure.Geometry;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry.Triangulator
{
    /// <summary>
    /// Triangles and quads come back unchanged, and larger faces come back as triangles with their
    /// own new vertex list.
    /// </summary>
    public interface ITriangulator
    {
        /// <summary>
        /// Triangulates a vertex list into faces.
        /// </summary>
        /// <param name="vertices">A list of vertices to create faces from.</param>
        /// <param name="originalFace">The face to triangulate.</param>
        /// <returns>The created faces</returns>
        TriangulationThreeDResult Triangulate(IReadOnlyList<Point> vertices, Face originalFace);
    }
}
