/*
 * Flattens polyhedron faces into one integer array. Each loop is written as a marker followed by
 * its vertex indexes.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry
{
    public sealed class ThreeJsFacesConverter : IThreeJsFacesConverter
    {
        public int[] Convert(IReadOnlyList<Face> polyederFaces)
        {
            Guard.IsNotNull(polyederFaces, nameof(polyederFaces));
            // An empty face list is rejected, since no output would be meaningful.
            Guard.HasAtLeastNElements(polyederFaces, 1, nameof(polyederFaces));

            var convertedFaces = new List<int>();

            foreach (var face in polyederFaces)
            {
                foreach (var loop in face.Loops)
                {
                    // Loops of any other size stop the whole conversion with
                    // NotSupportedException.
                    if (loop.Count != 3 && loop.Count != 4)
                    {
                        throw new NotSupportedException("A loop must have 3 or 4 vertices.");
                    }

                    // Marker 0 precedes three indexes and 1 precedes four; loop [4,5,6] becomes
                    // 0,4,5,6.
                    convertedFaces.Add(loop.Count == 3 ? 0 : 1);
                    convertedFaces.AddRange(loop);
                }
            }

            return convertedFaces.ToArray();
        }
    }
}
