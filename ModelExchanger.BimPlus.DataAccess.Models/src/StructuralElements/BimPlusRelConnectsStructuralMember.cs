/*
 * Constraint placed on one curve member at a Position. It holds the member both as a reference and
 * by name, plus an optional parent id.
 */
using System;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements
{
    using Base;

    public class BimPlusRelConnectsStructuralMember : BimPlusObjectWithConstraintsBase
    {
        public BimPlusStructuralCurveMember Member { get; set; }
        public string MemberName { get; set; }
        public Position Position { get; set; }
        public Guid? ParentId { get; set; }
    }
}
