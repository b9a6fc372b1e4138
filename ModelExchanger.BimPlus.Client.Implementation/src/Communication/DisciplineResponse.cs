using System;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// A discipline of a division.
    /// </summary>
    internal sealed class DisciplineResponse
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
