using System;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// An object as it is read; each attribute group is kept as raw JSON under its group name.
    /// </summary>
    internal sealed class ObjectResponse
    {
        public Guid Id { get; set; }
        public Guid? ElementType { get; set; }
        public Guid? ParentId { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public Dictionary<string, object> Attributes { get; set; }
        public Dictionary<string, object>[] Relations { get; set; }
        public ObjectResponse[] Children { get; set; }
    }
}
