/*
 * Rigid cross link between two curve members, a master and a slave, with six-axis constraints and
 * resistances inherited from its base.
 */
using System;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements
{
    using StructuralElements.Base;

    public sealed class BimPlusRelConnectsRigidCross : BimPlusObjectWithConstraintsWithResistancesBase
    {
        /// <summary>
        /// Each member is kept both as an object reference and as a name string.
        /// </summary>
        public string Member1DMasterName { get; set; }
        public BimPlusStructuralCurveMember Member1DMaster { get; set; }
        public string Member1DSlaveName { get; set; }
        public BimPlusStructuralCurveMember Member1DSlave { get; set; }
        public Guid? ParentId { get; set; }
        public BoundaryNodeCondition Type { get; set; }
    }
}
