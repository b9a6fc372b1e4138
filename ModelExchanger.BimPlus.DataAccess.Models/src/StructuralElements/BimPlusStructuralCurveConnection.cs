/*
 * Line constraint laid along a reference curve member or rib, with inherited six-axis constraints,
 * its own coordinate system and an optional start/end span.
 */
using System;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements
{
    using Base;

    public sealed class BimPlusStructuralCurveConnection : BimPlusObjectWithConstraintsBase
    {
        /// <summary>
        /// A curve member and a rib can both be referenced, each stored as an object plus a name.
        /// </summary>
        public BimPlusStructuralCurveMember ReferenceMember { get; set; }
        public string ReferenceMemberName { get; set; }
        public BimPlusStructuralCurveMemberRib ReferenceMemberRib { get; set; }
        public string ReferenceMemberRibName { get; set; }
        public CoordinateSystem CoordinateSystem { get; set; }

        public CoordinateDefinition CoordinateDefinition { get; set; }
        public Origin Origin { get; set; }
        /// <summary>
        /// Relative and absolute bounds are nullable pairs, so a missing bound is null rather than
        /// 0.
        /// </summary>
        public double? StartPointRelative { get; set; }
        public double? EndPointRelative { get; set; }
        public double? StartPointAbsolute { get; set; }
        public double? EndPointAbsolute { get; set; }
        public BoundaryNodeCondition Type { get; set; }
        public Guid? ParentId { get; set; }
    }
}
