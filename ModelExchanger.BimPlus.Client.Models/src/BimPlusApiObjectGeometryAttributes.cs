namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// The "geometry" group: a solid as a byte polyeder, with the flag telling how it is
    /// encoded on the wire.
    /// </summary>
    public class BimPlusApiObjectGeometryAttributes
    {
        public BimPlusBytePolyeder BytePolyeder { get; set; }

        /// <summary>
        /// 2 is the protobuf encoding the client writes the polyeder in (0 binary, 1 GZip).
        /// </summary>
        public byte Compress { get; set; } = 2;
    }
}
