using System;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// Body that stores a selection of objects.
    /// </summary>
    internal sealed class SelectionRequest
    {
        public SelectionRequest(IReadOnlyCollection<Guid> elements)
        {
            Elements = elements;
        }

        public IReadOnlyCollection<Guid> Elements { get; }
    }
}
