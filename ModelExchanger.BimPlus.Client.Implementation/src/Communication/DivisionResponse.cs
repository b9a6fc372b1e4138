using System;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// A division; TopologyId is Guid.Empty (or missing) while it has no root topology.
    /// </summary>
    internal sealed class DivisionResponse
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Guid ProjectId { get; set; }
        public Guid TopologyId { get; set; }
    }
}
