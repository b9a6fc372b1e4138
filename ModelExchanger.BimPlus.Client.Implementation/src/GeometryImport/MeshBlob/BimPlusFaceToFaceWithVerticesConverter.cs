/*
 * Turns each face of a polyhedron into vertex loops. Each face's edge references are handed,
 * together with the polyhedron's shared edge list, to the injected loop splitter. Every resulting
 * loop is reversed and wrapped in a FaceOfVertices, and the output keeps the original face order.
 */
using GarveNor.CodeContracts;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.Client.Models.GeometryTemplate;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.BimPlus.Client.Implementation.GeometryImport.MeshBlob
{
    public sealed class BimPlusFaceToFaceWithVerticesConverter : IBimPlusFaceToFaceWithVerticesConverter
    {
        private readonly IBimPlusLoopSplitter loopSplitter;

        public BimPlusFaceToFaceWithVerticesConverter(IBimPlusLoopSplitter loopSplitter)
        {
            this.loopSplitter = Guard.IsNotNull(loopSplitter, nameof(loopSplitter));
        }

        public IReadOnlyList<FaceOfVertices> GetFaces(BimPlusBytePolyeder polyeder)
        {
            Guard.IsNotNull(polyeder, nameof(polyeder));

            var splitInLoops = polyeder
                .face
                .Select(face => loopSplitter.SplitInLoops(polyeder.edge, face.Edges_L))
                .ToArray();

            // All-or-nothing: if any single face yields no loops, the whole polyhedron produces an
            // empty list rather than a partial one.
            if (splitInLoops.Any(item => item.Count == 0))
            {
                return System.Array.Empty<FaceOfVertices>();
            }

            var facesOfVertices = splitInLoops
                .Select(faces => faces.Select(face => face.Reverse().ToArray()).ToArray())
                .Select(faces => new FaceOfVertices(faces))
                .ToArray();
            return facesOfVertices;
        }
    }
}
