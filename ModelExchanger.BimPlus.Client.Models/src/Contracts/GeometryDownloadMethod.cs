namespace ModelExchanger.BimPlus.Client.Contracts
{
    /// <summary>
    /// How geometry is fetched from the server.
    /// </summary>
    public enum GeometryDownloadMethod
    {
        /// <summary>
        /// Meshes the server has prepared, with shared templates.
        /// </summary>
        MeshPrecached,

        /// <summary>
        /// One polyeder blob per object.
        /// </summary>
        PolyederBlob,

        /// <summary>
        /// The geometry definition property of the objects, filtered by element type.
        /// </summary>
        DefinitionPropertyWithElementType
    }
}
