using System.IO;
using System.IO.Compression;
using ModelExchanger.BimPlus.Client.Implementation.GeometryImport.MeshBlob;

namespace ModelExchanger.BimPlus.Client.Implementation.FromSDK
{
    /// <summary>
    /// Reads a picture that is a GZip-compressed, protobuf-encoded object.
    /// </summary>
    public sealed class GZipDecompression : IDecompressionService
    {
        /// <summary>
        /// A null array throws ArgumentNullException from MemoryStream. Data that is not GZip fails
        /// while it is being read, not on construction.
        /// </summary>
        public TObject Decompress<TObject>(byte[] picture)
        {
            // Both streams are disposed only after deserialization has returned.
            using (var ms = new MemoryStream(picture))
            using (var zip = new GZipStream(ms, CompressionMode.Decompress))
            {
                return ProtoBufWrapper.Deserialize<TObject>(zip);
            }
        }

        /// <summary>
        /// Ties this service to BinaryCompress.GZipStream.
        /// </summary>
        public BinaryCompress Supports => BinaryCompress.GZipStream;
    }
}
