/*
 * Contract that extracts a polyeder from a mesh blob template holding a Picture and an optional
 * Compress value.
 */
using ModelExchanger.BimPlus.Client.Implementation.Communication.Geometry;
using ModelExchanger.BimPlus.Client.Models;

namespace ModelExchanger.BimPlus.Client.Implementation.GeometryImport.MeshBlob
{
    public interface IPolyederExtraction
    {
        BimPlusBytePolyeder Extract(IMeshBlobTemplate geometryInput);
    }
}
