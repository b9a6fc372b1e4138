using System;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// A project; Rights may be missing.
    /// </summary>
    internal sealed class ProjectResponse
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public RightsResponse Rights { get; set; }
    }
}
