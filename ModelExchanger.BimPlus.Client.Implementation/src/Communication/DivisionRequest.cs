using System;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// Body that creates or updates a division; TopologyId is left out when null.
    /// </summary>
    internal sealed class DivisionRequest
    {
        public DivisionRequest(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public Guid? TopologyId { get; set; }
    }
}
