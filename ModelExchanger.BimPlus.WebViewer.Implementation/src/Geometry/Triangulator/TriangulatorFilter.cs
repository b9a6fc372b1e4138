/*
 * Rebuilds loops so that each loop owns its own vertices. For every index of every loop, the point
 * is copied to the end of a new list and the index is replaced by that new position, so a vertex
 * shared by two loops appears twice. Example: loops [5,7,9] and [7,2,4] give points v5, v7, v9,
 * v7, v2, v4 and loops [0,1,2] and [3,4,5].
 */
using System.Collections.Generic;
using GarveNor.CodeContracts;
using Infrastructure.Geometry;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry.Triangulator
{
    public sealed class TriangulatorFilter : ITriangulatorFilter
    {
        public (IReadOnlyList<Point> vertices, IReadOnlyList<IReadOnlyList<int>> loops) Filter(IReadOnlyList<IReadOnlyList<int>> loops, IReadOnlyList<Point> vertices)
        {
            Guard.IsNotNull(loops, nameof(loops));
            Guard.IsNotNull(vertices, nameof(vertices));
            var newVertices = new List<Point>();
            var newLoops = new List<List<int>>();
            foreach (var loop in loops)
            {
                Filter(vertices, loop, newVertices, newLoops);
            }

            return (newVertices, newLoops);
        }

        private static void Filter(IReadOnlyList<Point> vertices, IReadOnlyList<int> loop, List<Point> newVertices, List<List<int>> newLoops)
        {
            var filteredLoop = new List<int>();
            foreach (int index in loop)
            {
                var vertex = vertices[index];
                newVertices.Add(vertex);
                // The new index is the slot just filled, so numbering continues across loops
                // instead of restarting at zero.
                int newIndex = newVertices.Count - 1;
                filteredLoop.Add(newIndex);
            }

            newLoops.Add(filteredLoop);
        }
    }
}
