using System.Collections.Generic;
using Infrastructure.Geometry;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry.Triangulator
{
    public interface ITriangulatorFilter
    {
        /// <summary>
        /// Copies the vertices referenced by each loop into a new vertex list and re-indexes the loops accordingly.
        /// </summary>
        /// <param name="loops">A list of loops.</param>
        /// <param name="vertices">A list of vertices.</param>
        (IReadOnlyList<Point> vertices, IReadOnlyList<IReadOnlyList<int>> loops) Filter(IReadOnlyList<IReadOnlyList<int>> loops, IReadOnlyList<Point> vertices);
    }
}
