/*
 * Rib: a curve member tied to a plain or varying surface member. It adds alignment, connection
 * type, shape position, effective width and its own Z eccentricity, while geometry, cross section
 * and results come from the curve member base.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;

namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements
{
    public sealed class BimPlusStructuralCurveMemberRib : BimPlusStructuralCurveMemberBase, IBimPlusHasMember2DReference
    {
        public RibAlignment Alignment { get; set; }
        public TypeOfConnection TypeOfConnection { get; set; }
        public RibShape Position { get; set; }
        public RibWidth EffectiveWidth { get; set; }
        /// <summary>
        /// Effective width for checks and for forces is split into left and right. Each side is a
        /// nullable value paired with a nullable length.
        /// </summary>
        public double? WidthLeftForCheckLength { get; set; }
        public double? WidthLeftForCheck { get; set; }
        public double? WidthRightForCheckLength { get; set; }
        public double? WidthRightForCheck { get; set; }
        public double? WidthLeftForForcesLength { get; set; }
        public double? WidthLeftForForces { get; set; }
        public double? WidthRightForForcesLength { get; set; }
        public double? WidthRightForForces { get; set; }
        public BimPlusStructuralSurfaceMember Member2D { get; set; }
        public string Member2DName { get; set; }
        public BimPlusStructuralSurfaceMemberVarying Member2DVarying { get; set; }
        public string Member2DVaryingName { get; set; }
        public string InternalNodes { get; set; }
        public double EccentricityEz { get; set; }
    }
}
