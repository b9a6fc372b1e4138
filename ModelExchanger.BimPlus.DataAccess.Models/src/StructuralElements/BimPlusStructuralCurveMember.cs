/*
 * Curve (1D) member that adds to the curve member base a type, a local coordinate system
 * adjustment, a colour, the system line alignment and eccentricities. Eccentricities come as
 * separate analysis and structural values for Y and Z, at begin and at end. The LCS adjustment
 * exists both as a grouped BimPlusLCSAdjustment object and as flat LCSAdjustment properties, and
 * nothing here keeps the two in step.
 */
using System;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;

namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements
{ 
    public sealed class BimPlusStructuralCurveMember : BimPlusStructuralCurveMemberBase
    {
        public string Type { get; set; }

        /// <summary>
        /// Obsolete members still compile, but each use raises a compiler warning.
        /// </summary>
        [Obsolete("Replaced by Type since 1.3.0, will be removed in future version")]
        public Member1DType? TypeOld { get; set; }

        [Obsolete("Replace by Type since 1.3.0, will be removed in future version")]
        public string TypeOldOther { get; set; }

        public BimPlusLCSAdjustment<CurveLCSType> LCSAdjustment { get; set; }
        /// <summary>
        /// Colour as a nullable number, alongside the ColorString inherited from the base.
        /// </summary>
        public uint? Color { get; set; }

        [Obsolete("Replaced by new virtual eccentricity properties. See AnalysisEccentricityY properties")]
        public double EccentricityEy { get; set; }

        [Obsolete("Replaced by new virtual eccentricity properties. See AnalysisEccentricityZ properties")]
        public double EccentricityEz { get; set; }
        
        /// <summary>
        /// These are non-nullable, so an unset eccentricity reads as 0.
        /// </summary>
        public double AnalysisEccentricityYBegin { get; set; }
        public double AnalysisEccentricityYEnd { get; set; }
        public double AnalysisEccentricityZBegin { get; set; }
        public double AnalysisEccentricityZEnd { get; set; }
        public double StructuralEccentricityYBegin { get; set; }
        public double StructuralEccentricityYEnd { get; set; }
        public double StructuralEccentricityZBegin { get; set; }
        public double StructuralEccentricityZEnd { get; set; }
        public double? LCSAdjustmentX { get; set; }
        public double? LCSAdjustmentY { get; set; }
        public double? LCSAdjustmentZ { get; set; }
        public CurveLCSType LCSAdjustmentLCS { get; set; }
        public double LCSAdjustmentRotation { get; set; }
        public CurveAlignment SystemLine { get; set; }
        public string InternalNodes { get; set; }

        public string ArbitraryDefinitionName { get; set; }
    }
}
