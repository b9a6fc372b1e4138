using System;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// A revision of a division.
    /// </summary>
    internal sealed class RevisionResponse
    {
        public Guid Id { get; set; }
        public Guid ProjectId { get; set; }
        public Guid DivisionId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Named RevisionNr here but RevisionNumber in BimPlusApiRevision, so a copy that matches
        /// by name misses it.
        /// </summary>
        public int RevisionNr { get; set; }
        public string Description { get; set; }
    }
}
