/*
 * Point support: six-axis constraints applied to one node, held both as a reference and by name,
 * with a condition type.
 */
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements
{
    using Base;

    public class BimPlusStructuralPointSupport : BimPlusObjectWithConstraintsBase
    {
        public BimPlusStructuralPointConnection Node { get; set; }
        public string NodeName { get; set; }
        public BoundaryNodeCondition Type { get; set; }
    }
}
