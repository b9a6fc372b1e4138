/*
 * Rigid link that joins a list of point connections, with inherited six-axis constraints and
 * resistances, a hinge position and a node condition type.
 */
using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements
{
    using Base;

    public sealed class BimPlusRelConnectsRigidLink : BimPlusObjectWithConstraintsWithResistancesBase
    {
        public IReadOnlyList<BimPlusStructuralPointConnection> Nodes { get; set; }
        /// <summary>
        /// Text form kept beside the Nodes list; nothing here keeps the two in step.
        /// </summary>
        public string NodesDescription { get; set; }
        public HingesPosition HingesPosition { get; set; }
        public BoundaryNodeCondition Type { get; set; }
    }
}
