/*
 * Polygonal face made of one or more loops of indexes. The checked constructors copy their input
 * into new lists, so later changes to the caller's arrays or lists do not reach the face.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;

namespace ModelExchanger.BimPlus.DataAccess.Models.Subtypes
{
    public sealed class BimPlusFace
    {
        /// <summary>
        /// Leaves Loops as an empty list.
        /// </summary>
        public BimPlusFace()
        {
            Loops = new List<List<int>>();
        }

        /// <summary>
        /// Builds a single loop from the given indexes and requires at least 3. For example, new
        /// BimPlusFace(0, 1, 2) gives Loops = [[0, 1, 2]].
        /// </summary>
        public BimPlusFace(params int[] indexes)
        {
            Guard.IsNotNull(indexes, nameof(indexes));
            Guard.HasAtLeastNElements(indexes, 3, nameof(indexes));

            Loops = new List<List<int>>
            {
                indexes.ToList()
            };
        }

        public BimPlusFace(IReadOnlyList<IReadOnlyList<int>> loops)
        {
            Guard.IsNotNull(loops, nameof(loops));
            Guard.HasAtLeastNElements(loops, 1, nameof(loops));

            var loopsCopy = new List<List<int>>();
            for (var i = 0; i < loops.Count; i++)
            {
                var loop = loops[i];
                // Each loop needs at least 3 indexes. For example, a second loop with only 2 fails
                // with a message naming index 1.
                Guard.HasAtLeastNElements(loop, 3, nameof(loops),
                    $"Loop at index {i} must have at least 3 vertex indexes, but has {loop.Count}");

                loopsCopy.Add(loop.ToList());
            }

            Loops = loopsCopy;
        }

        public IReadOnlyList<IReadOnlyList<int>> Loops { get; set; }
    }
}
