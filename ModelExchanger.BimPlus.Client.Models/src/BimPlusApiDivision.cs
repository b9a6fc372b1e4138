using System;

namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// A division (model) of a project. TopologyId is Guid.Empty while the division has no root
    /// topology.
    /// </summary>
    public class BimPlusApiDivision
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public Guid ProjectId { get; set; }

        public Guid TopologyId { get; set; }
    }
}
