/*
 * Region of a plain or varying surface member with its own material, thickness, alignment and Z
 * eccentricity. Its boundary is held as Edges curves and again as Nodes and EdgesString strings,
 * with a stored area and an optional parent id.
 */
using System;
using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;

namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements
{ 
    public sealed class BimPlusStructuralSurfaceMemberRegion : BimPlusObjectAbstract, IBimPlusHasMember2DReference
    {
        public BimPlusStructuralSurfaceMember Member2D { get; set; }
        public string Member2DName { get; set; }
        public BimPlusStructuralSurfaceMemberVarying Member2DVarying { get; set; }
        public string Member2DVaryingName { get; set; }
        public IReadOnlyList<BimPlusCurve<BimPlusStructuralPointConnection>> Edges { get; set; }
        /// <summary>
        /// Material is only a name here, not a reference to a material object.
        /// </summary>
        public string Material { get; set; }
        public double Thickness { get; set; }
        public Member2DAlignment Alignment { get; set; }
        public double EccentricityEz { get; set; }
        public string Nodes { get; set; }
        public string EdgesString { get; set; }
        public double Area { get; set; }
        public Guid? ParentId { get; set; }
    }
}
