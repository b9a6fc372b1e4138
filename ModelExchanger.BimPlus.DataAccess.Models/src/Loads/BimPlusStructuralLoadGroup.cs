/*
 * Load group record with its group type, an optional relation and load kind, and a LoadOther
 * string.
 */
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.BimPlus.DataAccess.Models.Loads
{
    public class BimPlusStructuralLoadGroup : BimPlusObjectAbstract
    {
        public LoadGroupType LoadGroupType { get; set; }

        public Relation? Relation { get; set; }

        public Load? Load { get; set; }

        public string LoadOther { get; set; }
    }
}
