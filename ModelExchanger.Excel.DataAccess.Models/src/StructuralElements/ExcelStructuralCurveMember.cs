/*
 * Describes a 1D member: cross section, type, nodes and segments, local axis adjustment,
 * eccentricities and display data. Its node lists are unparsed strings, and it declares the
 * internal-nodes interface alongside InternalNodes. Length and the eccentricities are
 * non-nullable, so an unset one holds default(Length) rather than null.
 */
using System;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Models.StructuralElements
{
    public sealed class ExcelStructuralCurveMember : ExcelObjectBase, IExcelIHasInternalNodes
    {
        public ExcelStructuralCurveMember()
        {
        }

        public string CrossSection { get; set; }

        public string Type { get; set; }

        public string Nodes { get; set; }

        public string Segments { get; set; }

        public string NodeStartName { get; set; }

        public string NodeEndName { get; set; }

        public string InternalNodes { get; set; }

        public Length Length { get; set; }

        public string GeometricalShape { get; set; }

        public string LCSAdjustmentLCS { get; set; }

        /// <summary>
        /// Rotation is non-nullable while the three offsets below are nullable, so only the offsets
        /// can tell an unset value from zero.
        /// </summary>
        public Angle LCSAdjustmentRotation { get; set; }

        public Length? LCSAdjustmentX { get; set; }

        public Length? LCSAdjustmentY { get; set; }

        public Length? LCSAdjustmentZ { get; set; }

        public string SystemLine { get; set; }

        /// <summary>
        /// Marked Obsolete; its message points users to the begin and end analysis pairs, which
        /// give each eccentricity a separate value at each end.
        /// </summary>
        [Obsolete(
             "Only valid for SAF 1.0.5 or lower. Use AnalysisEccentricityY* properties instead.")]
        public Length EccentricityEy { get; set; }

        [Obsolete(
             "Only valid for SAF 1.0.5 or lower. Use AnalysisEccentricityZ* properties instead.")]
        public Length EccentricityEz { get; set; }

        public Length AnalysisEccentricityYBegin { get; set; }

        public Length AnalysisEccentricityYEnd { get; set; }

        public Length AnalysisEccentricityZBegin { get; set; }

        public Length AnalysisEccentricityZEnd { get; set; }

        public Length StructuralEccentricityYBegin { get; set; }

        public Length StructuralEccentricityYEnd { get; set; }

        public Length StructuralEccentricityZBegin { get; set; }

        public Length StructuralEccentricityZEnd { get; set; }

        public string Layer { get; set; }

        public string Behaviour { get; set; }

        public string Color { get; set; }

        public string ArbitraryDefinition { get; set; }

        public Guid? ParentId { get; set; }
    }
}
