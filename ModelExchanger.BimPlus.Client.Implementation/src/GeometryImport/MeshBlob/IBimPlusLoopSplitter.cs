/*
 * Contract that groups the given edge indexes, looked up in a list of polyeder edges, into
 * separate index lists.
 */
using ModelExchanger.BimPlus.Client.Models;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.Client.Implementation.GeometryImport.MeshBlob
{
    public interface IBimPlusLoopSplitter
    {
        IReadOnlyList<IReadOnlyList<int>> SplitInLoops(IReadOnlyList<BimPlusGeometryEdge> polyederEdges, IReadOnlyList<int> edgeIndexes);
    }
}
