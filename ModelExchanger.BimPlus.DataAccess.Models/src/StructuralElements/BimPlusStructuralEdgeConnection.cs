/*
 * Line constraint on a surface boundary. It can point at a plain surface member, a varying one, a
 * region, an opening or an internal curve edge, each held as a reference and a name, together with
 * an Edge number. On top of its base's six-axis constraints it adds a coordinate system, optional
 * relative or absolute span bounds, a node condition Type and a separate BoundaryCondition.
 */
using System;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;

namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements
{
    using Base;

    public sealed class BimPlusStructuralEdgeConnection : BimPlusObjectWithConstraintsBase, IBimPlusHasMember2DReference
    {
        public BimPlusStructuralSurfaceMember Member2D { get; set; }
        public string Member2DName { get; set; }
        public BimPlusStructuralSurfaceMemberVarying Member2DVarying { get; set; }
        public string Member2DVaryingName { get; set; }
        public BimPlusStructuralSurfaceMemberRegion Member2DRegion { get; set; }
        public string Member2DRegionName { get; set; }
        public BimPlusStructuralSurfaceMemberOpening Member2DOpening { get; set; }
        public string Member2DOpeningName { get; set; }
        public BimPlusStructuralCurveEdge InternalEdge { get; set; }
        public string InternalEdgeName { get; set; }
        public int Edge { get; set; }
        public CoordinateSystem CoordinateSystem { get; set; }

        public CoordinateDefinition CoordinateDefinition { get; set; }
        public Origin Origin { get; set; }
        /// <summary>
        /// Nullable bounds: null marks an unset end, which is not the same as 0.
        /// </summary>
        public double? StartPointRelative { get; set; }
        public double? EndPointRelative { get; set; }
        public double? StartPointAbsolute { get; set; }
        public double? EndPointAbsolute { get; set; }
        public BoundaryNodeCondition Type { get; set; }
        public Guid? ParentId { get; set; }
        public StructuralEdgeConnectionType BoundaryCondition { get; set; }
    }
}
