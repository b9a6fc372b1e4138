using System;

namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// One object of the server's object tree: its identity and type, its attribute groups, its
    /// relations to other objects and its child objects.
    /// </summary>
    public class BimPlusApiObject
    {
        /// <summary>
        /// Null (or empty) for an object the server has not stored yet.
        /// </summary>
        public Guid? Id { get; set; }

        public Guid? ElementType { get; set; }

        public string Type { get; set; }

        public Guid? ParentId { get; set; }

        public Guid? LayerId { get; set; }

        public string Name { get; set; }

        public BimPlusApiObjectAttributes Attributes { get; set; }

        public BimPlusApiRelation[] Relations { get; set; }

        public BimPlusApiObject[] Children { get; set; }
    }
}
