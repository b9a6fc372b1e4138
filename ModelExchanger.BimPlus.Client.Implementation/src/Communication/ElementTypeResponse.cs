using System;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// An element type used in a project.
    /// </summary>
    internal sealed class ElementTypeResponse
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string IfcType { get; set; }
        public string Category { get; set; }
    }
}
