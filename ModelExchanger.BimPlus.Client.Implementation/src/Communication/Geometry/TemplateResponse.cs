using System;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication.Geometry
{
    /// <summary>
    /// A shared mesh that several objects are placed from.
    /// </summary>
    public sealed class TemplateResponse
    {
        public Guid Id { get; set; }
        public TemplateGeometry[] Templates { get; set; }
    }
}
