/*
 * Holds the result of comparing two revision numbers of one division: an up-to-date flag, a status
 * string, and four arrays of entries for inserted, changed, geometry-changed and deleted objects.
 */
using System;

namespace ModelExchanger.BimPlus.Client.Models
{
    public class BimPlusApiRevisionCompare
    {
        public Guid DivisionId { get; set; }

        public bool IsUpToDate { get; set; }

        public string Status { get; set; }

        public int FirstRevision { get; set; }

        public int SecondRevision { get; set; }

        public BimPlusApiRevisionComparison[] Inserted { get; set; }

        public BimPlusApiRevisionComparison[] Changed { get; set; }

        public BimPlusApiRevisionComparison[] ChangedGeometry { get; set; }

        public BimPlusApiRevisionComparison[] Deleted { get; set; }

        /// <summary>
        /// Every array starts empty rather than null, so callers can loop over it or read its
        /// Length even if nothing assigns it.
        /// </summary>
        public BimPlusApiRevisionCompare()
        {
            Inserted = new BimPlusApiRevisionComparison[0];
            Changed = new BimPlusApiRevisionComparison[0];
            ChangedGeometry = new BimPlusApiRevisionComparison[0];
            Deleted = new BimPlusApiRevisionComparison[0];
        }
    }
}
