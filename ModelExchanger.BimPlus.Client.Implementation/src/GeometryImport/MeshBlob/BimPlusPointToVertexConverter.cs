/*
 * Converts points to vertices by dividing by 1000 and reordering axes to (X, Z, -Y); for example,
 * (1000, 2000, 3000) becomes (1, 3, -2).
 */
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.Client.Models.GeometryTemplate;

namespace ModelExchanger.BimPlus.Client.Implementation.GeometryImport.MeshBlob
{
    public sealed class BimPlusPointToVertexConverter : IBimPlusPointToVertexConverter
    {
        public IReadOnlyList<Vertex> GetVertices(IReadOnlyList<BimPlusGeometryPoint> points)
        {
            return points.Select(p => new Vertex(p.X / 1e3, p.Z / 1e3, -p.Y / 1e3)).ToArray();
        }
    }
}
