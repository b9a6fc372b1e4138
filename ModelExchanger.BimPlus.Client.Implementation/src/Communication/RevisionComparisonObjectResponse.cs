using System;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// Identity, name and type of a compared object in one revision.
    /// </summary>
    internal sealed class RevisionComparisonObjectResponse
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
    }
}
