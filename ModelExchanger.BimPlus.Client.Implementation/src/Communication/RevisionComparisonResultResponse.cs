using System;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// One compared object, with its state in the first and the second revision.
    /// </summary>
    internal sealed class RevisionComparisonResultResponse
    {
        public Guid ComparisonObjectId { get; set; }
        public Guid DisciplineId { get; set; }
        public Guid LastTopologyId { get; set; }
        public RevisionComparisonObjectResponse First { get; set; }
        public RevisionComparisonObjectResponse Second { get; set; }
    }
}
