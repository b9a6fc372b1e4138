/*
 * Splits a face's signed edge references into closed vertex loops, each given as the 0-based start
 * vertices of its edges in walk order. A loop closes when an edge ends at the vertex that opened
 * it, and the next edge opens a new loop. A broken chain, a loop of fewer than three vertices or a
 * loop left open makes the whole result empty rather than partial.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.BimPlus.Client.Models;

namespace ModelExchanger.BimPlus.Client.Implementation.GeometryImport.MeshBlob
{
    public sealed class BimPlusLoopSplitter : IBimPlusLoopSplitter
    {
        public IReadOnlyList<IReadOnlyList<int>> SplitInLoops(IReadOnlyList<BimPlusGeometryEdge> polyederEdges, IReadOnlyList<int> edgeIndexes)
        {
            Guard.IsNotNull(polyederEdges, nameof(polyederEdges));
            Guard.IsNotNull(edgeIndexes, nameof(edgeIndexes));

            // Fewer than three edges cannot enclose a face.
            if (edgeIndexes.Count <= 2)
            {
                return Array.Empty<IReadOnlyList<int>>();
            }

            var loops = new List<List<int>>();
            var edgesInOrder = GetEdgeVertices(polyederEdges, edgeIndexes);
            var edgeStart = edgesInOrder[0].Item1;
            var currentLoop = new List<int> { edgeStart };

            for (var i = 1; i < edgesInOrder.Length; ++i)
            {
                // The previous loop has just closed, so this edge opens a new loop and its start
                // becomes the closing target.
                if (!currentLoop.Any())
                {
                    edgeStart = edgesInOrder[i].Item1;
                }

                currentLoop.Add(edgesInOrder[i].Item1);

                // Trace for (0→1),(1→2),(2→0): the loop grows to [0,1,2], and the third edge ends
                // at 0, which closes it.
                if (edgeStart == edgesInOrder[i].Item2)
                {
                    if (LoopHasLessThanThreeEdges(currentLoop))
                    {
                        return Array.Empty<IReadOnlyList<int>>();
                    }

                    loops.Add(currentLoop);
                    currentLoop = new List<int>();
                }
                else if (IsDisAdjacentToPreviousEdgeFromLoop(currentLoop, edgesInOrder, i))
                {
                    return Array.Empty<IReadOnlyList<int>>();
                }
            }

            if (FaceHasNotClosedLoopOfVertices(currentLoop))
            {
                return Array.Empty<IReadOnlyList<int>>();
            }

            // The loop closed last is returned first.
            loops.Reverse();

            return loops;
        }

        private static bool LoopHasLessThanThreeEdges(List<int> currentLoop)
        {
            return currentLoop.Count < 3;
        }

        private static bool FaceHasNotClosedLoopOfVertices(IEnumerable<int> currentLoop)
        {
            return currentLoop.Any();
        }

        /// <summary>
        /// Continuity is only checked once the loop holds two vertices, so the first edge after a
        /// closed loop is never compared with the edge that closed it.
        /// </summary>
        private static bool IsDisAdjacentToPreviousEdgeFromLoop(List<int> currentLoop, (int, int)[] edgesInOrder, int i)
        {
            return currentLoop.Count >= 2 && !(edgesInOrder[i].Item1 == edgesInOrder[i - 1].Item2);
        }

        private static (int, int)[] GetEdgeVertices(IReadOnlyList<BimPlusGeometryEdge> polyederEdges, IReadOnlyList<int> edgeIndexes)
        {
            // Reference +n uses edge n-1 as stored, while -n uses edge ~(-n) = n-1 reversed.
            // Stored 1-based vertex numbers become 0-based, so edge {begin 4, end 7} gives (3,6)
            // for +n and (6,3) for -n.
            return edgeIndexes.Select(ei => ei >= 0 ? (polyederEdges[ei - 1].begin - 1, polyederEdges[ei - 1].end - 1) : (polyederEdges[~ei].end - 1, polyederEdges[~ei].begin - 1)).ToArray();
        }
    }
}
