/*
 * Curve edge lying on a plain or varying surface member. It is described both as structured
 * Segments of point-connection curves and as SegmentsString and Nodes strings.
 */
using System;
using System.Collections.Generic;
using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;

namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements
{
    public class BimPlusStructuralCurveEdge : BimPlusObjectAbstract, IBimPlusHasMember2DReference
    {
        public BimPlusStructuralSurfaceMember Member2D { get; set; }
        public string Member2DName { get; set; }
        public BimPlusStructuralSurfaceMemberVarying Member2DVarying { get; set; }
        public string Member2DVaryingName { get; set; }
        /// <summary>
        /// Each segment is a BimPlusCurve over point connections, so its nodes are full objects
        /// with ids rather than bare coordinates.
        /// </summary>
        public IReadOnlyList<BimPlusCurve<BimPlusStructuralPointConnection>> Segments { get; set; }
        public string SegmentsString { get; set; }
        public string Nodes { get; set; }
        public Guid? ParentId { get; set; }
    }
}
