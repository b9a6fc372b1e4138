/*
 * Constraint along an edge of a surface member. The edge is picked by an Edge number on either a
 * plain or a varying surface member, and each member is held as a reference and as a name.
 */
using System;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;

namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements
{
    using Base;

    public class BimPlusRelConnectsSurfaceEdge : BimPlusObjectWithConstraintsBase, IBimPlusHasMember2DReference
    {
        public BimPlusStructuralSurfaceMember Member2D { get; set; }
        public string Member2DName { get; set; }
        public BimPlusStructuralSurfaceMemberVarying Member2DVarying { get; set; }
        public string Member2DVaryingName { get; set; }
        public int Edge { get; set; }
        public CoordinateDefinition CoordinateDefinition { get; set; }
        public Origin Origin { get; set; }
        /// <summary>
        /// Relative and absolute start/end pairs both exist, and each value is nullable, so an
        /// unset end stays null instead of reading as 0.
        /// </summary>
        public double? StartPointRelative { get; set; }
        public double? EndPointRelative { get; set; }
        public double? StartPointAbsolute { get; set; }
        public double? EndPointAbsolute { get; set; }

        public Guid? ParentId { get; set; }
    }
}
