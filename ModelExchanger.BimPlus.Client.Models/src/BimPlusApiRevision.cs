/*
 * Data holder for one stored revision of a division, tying its number, name and description to the
 * project and division it belongs to.
 */
using System;

namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// One stored revision of a division.
    /// </summary>
    public class BimPlusApiRevision
    {
        public Guid Id { get; set; }

        public Guid ProjectId { get; set; }

        public Guid DivisionId { get; set; }

        public string Name { get; set; }

        public int RevisionNumber { get; set; }

        public string Description { get; set; }
    }
}
