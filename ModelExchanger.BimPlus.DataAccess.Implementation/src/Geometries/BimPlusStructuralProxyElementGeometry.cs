/*
 * Copies a proxy element's mesh into a polyeder, using the element's own color or a fixed fallback
 * color when none is set. Vertices are added first, and their source indices are mapped to the
 * indices the polyeder returns. Faces are then rebuilt through that map, with the first loop as
 * the face boundary and any further loops added after it. Without geometry, only an empty colored
 * polyeder is returned.
 */
using GarveNor.CodeContracts;
using GarveNor.Extensions;
using Infrastructure.Geometry;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using System.Collections.Generic;
using System.Linq;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Geometries
{
    /// <summary>
    /// Represents the geometry of a BimPlusStructuralProxyElement that can be added to a polyeder
    /// </summary>
    public sealed class BimPlusStructuralProxyElementGeometry
        : BimPlusObjectGeometryBase<BimPlusStructuralProxyElement>
    {
        /// <inheritdoc />
        public override Polyeder GetGeometry(BimPlusStructuralProxyElement bimPlusObject)
        {
            bimPlusObject.IsNotNull(nameof(bimPlusObject));
            var polyeder = new Polyeder(bimPlusObject.Color ?? "#7F007F".ToColorUint());

            if (bimPlusObject.Geometry != null)
            {
                // The map exists because the index AddVertex returns can differ from the source
                // position; faces must refer to polyeder indices.
                var polyederVertexIndexMapping = new Dictionary<int, int>();
                for (var i = 0; i < bimPlusObject.Geometry.Vertices.Count; i++)
                {
                    var vertex = bimPlusObject.Geometry.Vertices[i];
                    polyederVertexIndexMapping[i] = polyeder.AddVertex(vertex.X, vertex.Y, vertex.Z);
                }

                foreach (var face in bimPlusObject.Geometry.Faces)
                {
                    // A face's loop indices must all name existing source vertices; an unknown
                    // index makes the dictionary lookup throw.
                    var polyederFace = new Face(ConvertToPolyederVertexIndexes(face.Loops[0], polyederVertexIndexMapping).ToArray());

                    if (face.Loops.Count > 1)
                    {
                        // Loops after the first are added to the same face in their original
                        // order.
                        foreach (var internalLoop in face.Loops.Skip(1))
                        {
                            polyederFace.AddLoop(ConvertToPolyederVertexIndexes(internalLoop, polyederVertexIndexMapping));
                        }
                    }

                    polyeder.AddFace(polyederFace);
                }
            }

            return polyeder;
        }

        private static IReadOnlyList<int> ConvertToPolyederVertexIndexes(IReadOnlyList<int> loop, IReadOnlyDictionary<int, int> vertexIndexMapping)
        {
            return loop.Select(index => vertexIndexMapping[index]).ToArray();
        }
    }
}
