/*
 * Boundary-representation shape: vertex coordinates plus faces built from loops of integer vertex
 * indexes.
 */
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.DataAccess.Models.Subtypes
{
    public sealed class BimPlusBoundaryRepresentationGeometry
    {
        public IReadOnlyList<BimPlusCoordinate> Vertices { get; set; }
        public IReadOnlyList<BimPlusFace> Faces { get; set; }
    }
}
