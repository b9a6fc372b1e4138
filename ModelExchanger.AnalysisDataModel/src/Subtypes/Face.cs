/*
 * Describes a face as one or more loops of vertex indexes, each loop needing at least three
 * indexes, and compares faces by the exact order of loops and indexes. The single-list constructor
 * wraps its list as the only loop. The loop constructor checks every loop, then places the loops
 * in a new outer list, adding each loop list as given. Equality and the hash both walk the loops
 * in order, so the same vertices in another order or another loop position count as different.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using GarveNor.CodeContracts;
using JetBrains.Annotations;

namespace ModelExchanger.AnalysisDataModel.Subtypes
{
    /// <summary>
    /// The debugger shows each loop as "Loop:i " followed by its indexes, each ending with "|"; one
    /// loop 0,1,2 shows "Loop:0 0|1|2|".
    /// </summary>
    [DebuggerDisplay("{ToStringDebug()}")]
    public sealed class Face : IEquatable<Face>
    {
        [UsedImplicitly]
        private Face() { }

        public Face(IReadOnlyList<int> indexes)
        {
            Guard.IsNotNull(indexes, nameof(indexes));
            Guard.HasAtLeastNElements(indexes, 3, nameof(indexes));
            Loops = new List<IReadOnlyList<int>> { indexes };
        }
        public Face(IReadOnlyList<IReadOnlyList<int>> loops)
        {
            Guard.IsNotNull(loops, nameof(loops));
            Guard.HasAtLeastNElements(loops, 1, nameof(loops));
            var newLoops = new List<IReadOnlyList<int>>();

            for (int i = 0; i < loops.Count; i++)
            {
                var indexes = loops[i];
                Guard.HasAtLeastNElements(indexes, 3, "loop", $"Loop at index {i} must have at least 3 vertex indexes");
                newLoops.Add(indexes);
            }
            Loops = newLoops;
        }

        /// <summary>
        /// The public setter skips the constructor checks, so a face can later hold loops with
        /// fewer than three indexes.
        /// </summary>
        public IReadOnlyList<IReadOnlyList<int>> Loops { get; set; }

        private string ToStringDebug()
        {
            var debugText = "";
            for (int i = 0; i < Loops.Count; i++)
            {
                debugText += "Loop:" + i.ToString(CultureInfo.InvariantCulture) + " ";
                foreach (var index in Loops.ElementAt(i))
                {
                    debugText += index.ToString(CultureInfo.InvariantCulture);
                    debugText += "|";
                }
            }
            return debugText;
        }

        public bool Equals(Face other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            bool isSequenceEqual = Loops.Count == other.Loops.Count;
            for (int i = 0; i < Loops.Count && isSequenceEqual; i++)
            {
                var loop = Loops[i];
                var otherLoop = other.Loops[i];
                isSequenceEqual = loop.SequenceEqual(otherLoop);
            }
            return isSequenceEqual;
        }

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj) || obj is Face face && Equals(face);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCodes = 0;
                for (int i = 0; i < Loops.Count; i++)
                {
                    var value = Loops[i];
                    // Mixing in the loop position keeps loops distinct; for one loop 1,2,3 the
                    // hash runs 0, 1, 25, 578.
                    hashCodes = (hashCodes * 23) + i.GetHashCode();
                    foreach (var index in value)
                    {
                        hashCodes = (hashCodes * 23) + index.GetHashCode();
                    }
                }
                return hashCodes;
            }
        }
    }
}
