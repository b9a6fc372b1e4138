/*
 * Byte-backed enum of three compression kinds, and a service tied to it through IServiceForEnum
 * that decodes a byte array into a caller-chosen type.
 */
using GarveNor.IOC.Patterns;

namespace ModelExchanger.BimPlus.Client.Implementation.GeometryImport.MeshBlob
{
    public enum BinaryCompress : byte
    {
        Default = 0,
        GZipStream = 1,
        ProtoBuf = 2,
    }

    public interface IDecompressionService : IServiceForEnum<BinaryCompress>
    {
        TObject Decompress<TObject>(byte[] picture);
    }
}
