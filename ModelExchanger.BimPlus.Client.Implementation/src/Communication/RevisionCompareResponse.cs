using System;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// Comparison of two revisions of a division; each category may be missing.
    /// </summary>
    internal sealed class RevisionCompareResponse
    {
        public Guid DivisionId { get; set; }
        public string Status { get; set; }
        public bool IsUpToDate { get; set; }
        public int FirstRevision { get; set; }
        public int SecondRevision { get; set; }
        public RevisionCompareResultResponse Inserted { get; set; }
        public RevisionCompareResultResponse Changed { get; set; }
        public RevisionCompareResultResponse ChangedGeometry { get; set; }
        public RevisionCompareResultResponse Deleted { get; set; }
    }
}
