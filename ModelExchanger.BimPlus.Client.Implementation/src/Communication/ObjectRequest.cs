using System;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// An object as it is sent, with its attribute groups and relations as plain dictionaries and
    /// its children nested; null members are left out.
    /// </summary>
    internal sealed class ObjectRequest
    {
        public Guid? Id { get; set; }
        public Guid? ElementType { get; set; }
        public string Type { get; set; }
        public Guid? ParentId { get; set; }
        public Guid? LayerId { get; set; }
        public string Name { get; set; }
        public Dictionary<string, Dictionary<string, object>> Attributes { get; set; }
        public Dictionary<string, object>[] Relations { get; set; }
        public ObjectRequest[] Children { get; set; }
    }
}
