/*
 * Surface support that links a plain or varying surface member, or a region of one, to subsoil
 * properties. Each member reference comes as an object plus a name. The subsoil is described by
 * name, description, stiffness and C1 and C2 coefficients.
 */
using System;
using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;

namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements
{
    public sealed class BimPlusStructuralSurfaceConnection : BimPlusObjectAbstract, IBimPlusHasSubsoil,
        IBimPlusHasMember2DReference
    {
        public BimPlusStructuralSurfaceMember Member2D { get; set; }
        public string Member2DName { get; set; }
        public BimPlusStructuralSurfaceMemberVarying Member2DVarying { get; set; }
        public string Member2DVaryingName { get; set; }
        public BimPlusStructuralSurfaceMemberRegion Member2DRegion { get; set; }
        public string Member2DRegionName { get; set; }
        public string SubsoilName { get; set; }
        public string SubsoilDescription { get; set; }
        /// <summary>
        /// Numeric subsoil values are non-nullable and read 0 when unset.
        /// </summary>
        public double SubsoilC1X { get; set; }
        public double SubsoilC1Y { get; set; }
        public string SubsoilC1Z { get; set; }
        public double SubsoilStiffness { get; set; }
        public double SubsoilC2X { get; set; }
        public double SubsoilC2Y { get; set; }
        public Guid? ParentId { get; set; }
    }
}
