/*
 * One compared object: its ids plus its First and Second states, each holding an id, type and
 * name.
 */
using System;

namespace ModelExchanger.BimPlus.Client.Models
{
    public class BimPlusApiRevisionComparison
    {
        public Guid ComparisonObjectId { get; set; }

        public Guid DisciplineId { get; set; }

        public Guid LatestTopologyId { get; set; }
        
        public BimPlusApiRevisionComparisonObject First { get; set; }

        public BimPlusApiRevisionComparisonObject Second { get; set; }
    }
}
