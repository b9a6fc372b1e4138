using System.IO;
using ModelExchanger.BimPlus.Client.Implementation.GeometryImport.MeshBlob;

namespace ModelExchanger.BimPlus.Client.Implementation.FromSDK
{
    /// <summary>
    /// Reads a picture that is a protobuf-encoded object, as the client writes polyeders.
    /// </summary>
    public sealed class ProtoBufDecompression : IDecompressionService
    {
        public TObject Decompress<TObject>(byte[] picture)
        {
            using (var ms = new MemoryStream(picture))
            {
                return ProtoBufWrapper.Deserialize<TObject>(ms);
            }
        }

        public BinaryCompress Supports => BinaryCompress.ProtoBuf;
    }
}
