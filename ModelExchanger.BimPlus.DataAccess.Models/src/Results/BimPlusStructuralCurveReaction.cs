/*
 * Flat record of one reaction result at a location along a curve member for one load case. It
 * names the result type, coordinate system and grouping, and it identifies the member and the load
 * case by both Guid and name. It also carries the member's local axis settings, an Extreme string
 * and the force, moment and displacement components.
 */
using System;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Enums.Results;
using ModelExchanger.AnalysisDataModel.Results.OneD;
using ModelExchanger.BimPlus.DataAccess.Models;

namespace ModelExchanger.BimPlus.DataAccess.Models.Results
{
    public sealed class BimPlusStructuralCurveReaction : BimPlusObjectAbstract
    {
        public Result1DTypes ResultType { get; set; }
        public CoordinateSystem CoordinateSystem { get; set; }
        public LoadGroup GroupingType { get; set; }

        public Guid MemberId { get; set; }

        public string MemberName { get; set; }

        public Guid LoadCaseId { get; set; }

        public string LoadCaseName { get; set; }

        public CurveLCSType LcsType { get; set; }

        /// <summary>
        /// The rotation and axis values are nullable, so they can stay unset when the chosen
        /// LcsType does not use them.
        /// </summary>
        public double? LcsRotation { get; set; }

        public double? LcsX { get; set; }

        public double? LcsY { get; set; }

        public double? LcsZ { get; set; }

        /// <summary>
        /// Location is a plain double, so it is always present, unlike the nullable component
        /// values.
        /// </summary>
        public double Location { get; set; }

        public string Extreme { get; set; }

        /// <summary>
        /// Each force and moment component is nullable, so an absent value stays null instead of
        /// reading as zero.
        /// </summary>
        public double? ForceX { get; set; }
        public double? ForceY { get; set; }
        public double? ForceZ { get; set; }
        public double? MomentX { get; set; }
        public double? MomentY { get; set; }
        public double? MomentZ { get; set; }

        /// <summary>
        /// Translational and rotational displacements follow the same nullable pattern as the
        /// forces.
        /// </summary>
        public double? DisplacementX { get; set; }
        public double? DisplacementY { get; set; }
        public double? DisplacementZ { get; set; }
        public double? RotationalDisplacementRX { get; set; }
        public double? RotationalDisplacementRY { get; set; }
        public double? RotationalDisplacementRZ { get; set; }
    }
}
