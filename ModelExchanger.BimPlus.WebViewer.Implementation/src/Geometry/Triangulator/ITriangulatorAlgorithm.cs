using System.Collections.Generic;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry.Triangulator
{
    public interface ITriangulatorAlgorithm
    {
        /// <summary>
        /// Triangulates a vertex list into faces.
        /// </summary>
        TriangulationTwoDResult Triangulate(IReadOnlyList<IReadOnlyList<int>> loops, IReadOnlyList<Vertex2D> twoDVertices);
    }
}
