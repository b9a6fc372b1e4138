/*
 * Face described by nested lists of integer vertex indexes, stored as passed without checking them
 * against any point list.
 */
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.Client.Models.GeometryTemplate
{
    public sealed class FaceOfVertices
    {
        public IReadOnlyList<IReadOnlyList<int>> VertexIndexes { get; }

        public FaceOfVertices(IReadOnlyList<IReadOnlyList<int>> vertexIndexes)
        {
            VertexIndexes = vertexIndexes;
        }
    }
}
