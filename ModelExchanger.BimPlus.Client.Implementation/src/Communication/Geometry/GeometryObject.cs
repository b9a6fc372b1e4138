using System;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication.Geometry
{
    /// <summary>
    /// One object of a geometry download.
    /// </summary>
    public sealed class GeometryObject
    {
        public Guid Id { get; set; }
        public string Type { get; set; }
        public GeometryObjectAttributes Attributes { get; set; }
    }
}
