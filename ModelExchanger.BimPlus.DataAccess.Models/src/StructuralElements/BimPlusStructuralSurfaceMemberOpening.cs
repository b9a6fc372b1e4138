/*
 * Opening in a plain or varying surface member. It is given by edge curves over point connections,
 * with Nodes and Shapes strings, an area and an optional parent id.
 */
using System;
using System.Collections.Generic;
using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;

namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements
{
    public sealed class BimPlusStructuralSurfaceMemberOpening : BimPlusObjectAbstract, IBimPlusHasMember2DReference
    {
        public BimPlusStructuralSurfaceMember Member2D { get; set; }
        public string Member2DName { get; set; }
        public BimPlusStructuralSurfaceMemberVarying Member2DVarying { get; set; }
        public string Member2DVaryingName { get; set; }
        public IReadOnlyList<BimPlusCurve<BimPlusStructuralPointConnection>> Edges { get; set; }

        public string Nodes { get; set; }
        public string Shapes { get; set; }
        /// <summary>
        /// Area is a stored value; nothing here computes it from Edges.
        /// </summary>
        public double Area { get; set; }
        public Guid? ParentId { get; set; }
    }
}
