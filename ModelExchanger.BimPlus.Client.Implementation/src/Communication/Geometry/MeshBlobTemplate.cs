using System;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication.Geometry
{
    /// <summary>
    /// An encoded mesh. On an object it also carries its placement matrix and, when the mesh is
    /// shared, the id of the template it comes from.
    /// </summary>
    public sealed class MeshBlobTemplate : IMeshBlobTemplate
    {
        public string Picture { get; set; }
        public byte? Compress { get; set; }
        public Guid? Template { get; set; }
        public MatrixAttributes Matrix { get; set; }
    }
}
