namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// The geometry encodings the client can ask for.
    /// </summary>
    public enum BimPlusGeometryFormat
    {
        /// <summary>
        /// Format used in bim+ that is compatible with three.js
        /// </summary>
        ThreeJs,

        /// <summary>
        /// Format optimized for size
        /// </summary>
        MeshBlob,

        /// <summary>
        /// One byte polyeder per object
        /// </summary>
        Polyeder
    }
}
