namespace ModelExchanger.BimPlus.Client.Implementation.Communication.Geometry
{
    /// <summary>
    /// One encoding of a template's mesh.
    /// </summary>
    public sealed class TemplateGeometry
    {
        public MeshBlobTemplate MeshBlob { get; set; }
    }
}
