/*
 * Contract mapping a read-only list of geometry points to a read-only list of Vertex values.
 */
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.Client.Models.GeometryTemplate;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.Client.Implementation.GeometryImport.MeshBlob
{

    public interface IBimPlusPointToVertexConverter
    {
        IReadOnlyList<Vertex> GetVertices(IReadOnlyList<BimPlusGeometryPoint> points);
    }
}
