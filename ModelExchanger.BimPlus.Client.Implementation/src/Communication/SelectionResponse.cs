using System;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// A stored selection and the objects in it.
    /// </summary>
    internal sealed class SelectionResponse
    {
        public Guid Id { get; set; }
        public IReadOnlyList<Guid> Elements { get; set; }
    }
}
