using System;

namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// An element type used in a project or topology.
    /// </summary>
    public class BimPlusApiElementType
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }

        public string IfcType { get; set; }

        public string Category { get; set; }
    }
}
