using System;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication.Geometry
{
    /// <summary>
    /// The geometry of an object, and the objects that share it (keyed by their id).
    /// </summary>
    public sealed class GeometryObjectAttributes
    {
        public MeshBlobTemplate Geometry { get; set; }
        public Dictionary<Guid, GeometryObject> RelatedObjects { get; set; }
    }
}
