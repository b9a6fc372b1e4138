// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
using System.Collections.Generic;
using System.Linq;

namespace Infrastructure.Geometry
{
    /// <summary>
    /// A face of a <see cref="Polyeder"/>: an outer loop of vertex indexes and any inner loops
    /// (holes).
    /// </summary>
    public sealed class Face
    {
        private readonly List<IReadOnlyList<int>> loops = new List<IReadOnlyList<int>>();

        /// <summary>
        /// Initializes a new face with its outer loop.
        /// </summary>
        public Face(IEnumerable<int> vertexIndexes)
        {
            loops.Add(vertexIndexes.ToArray());
        }

        /// <summary>
        /// The outer loop first, then the inner loops in the order they were added.
        /// </summary>
        public IReadOnlyList<IReadOnlyList<int>> Loops => loops;

        /// <summary>
        /// The vertex indexes of all loops, the outer loop first; a face with a hole therefore never
        /// counts as a triangle or a quad.
        /// </summary>
        public IReadOnlyList<int> VertexIndexes => loops.SelectMany(loop => loop).ToArray();

        /// <summary>
        /// Adds an inner loop.
        /// </summary>
        public void AddLoop(IEnumerable<int> vertexIndexes)
        {
            loops.Add(vertexIndexes.ToArray());
        }

        /// <summary>
        /// Adds an inner loop, traversed in the opposite order.
        /// </summary>
        public void AddLoopReversed(IEnumerable<int> vertexIndexes)
        {
            loops.Add(vertexIndexes.Reverse().ToArray());
        }
    }
}
