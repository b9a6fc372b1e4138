/*
 * Contract that reads one polyeder and returns its faces as a read-only list of FaceOfVertices
 * entries.
 */
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.Client.Models.GeometryTemplate;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.Client.Implementation.GeometryImport.MeshBlob
{
    public interface IBimPlusFaceToFaceWithVerticesConverter
    {
        IReadOnlyList<FaceOfVertices> GetFaces(BimPlusBytePolyeder polyeder);
    }
}
