/*
 * Contract for resolving attribute ids into definition dictionaries.
 */
using System;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Attributes
{
    public interface IAttributeDefinitionService
    {
        IReadOnlyList<Dictionary<string, object>> Get(IReadOnlyList<Guid> ids);
    }
}
