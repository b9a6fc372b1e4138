/*
 * Builds a "TopologyItem" object that sits under a parent topology. It fills the inherited object
 * fields and nests the division id, project id and name into the attribute tree. The element type
 * and the type string are fixed, so every public constructor produces the same kind of item.
 */
using System;
using Newtonsoft.Json;

namespace ModelExchanger.BimPlus.Client.Models
{
    public sealed class BimPlusApiSubTopology : BimPlusApiObject
    {
        private BimPlusApiSubTopology()
        {
        }

        /// <summary>
        /// Passes a null id to the full constructor.
        /// </summary>
        public BimPlusApiSubTopology(
            string name,
            Guid parentTopologyId,
            Guid projectId,
            Guid divisionId)
            : this(null, name, parentTopologyId, projectId, divisionId)
        {
        }

        public BimPlusApiSubTopology(
            Guid? id,
            string name,
            Guid parentTopologyId,
            Guid projectId,
            Guid divisionId)
        {
            Id = id;
            ElementType = new Guid("D72696E0-6F5E-4883-A54D-F36CCB3B5F3B");
            Type = "TopologyItem";
            // The name is stored both here and in Attributes.General below, and later changes to
            // one do not update the other.
            Name = name;
            // ParentId takes the parent topology, while the project id goes into the element
            // attributes as LogParentId.
            ParentId = parentTopologyId;
            Attributes = new BimPlusApiObjectAttributes
            {
                Element = new BimPlusApiObjectElementAttributes
                {
                    DivisionId = divisionId,
                    LogParentId = projectId
                },
                General = new BimPlusApiObjectGeneralAttributes
                {
                    Name = name
                }
            };
        }

        /// <summary>
        /// Newtonsoft skips this property, so it is never written to JSON.
        /// </summary>
        [JsonIgnore]
        public Type ForBimPlusObjectType { get; set; }
    }
}
